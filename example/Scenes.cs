/*
 * Registers a builder for each of the game's two scenes with Host, after setting a 1136 x 640
 * screen. Both builders start with an orthographic UICamera that carries a tk2dCamera, then add
 * the scene's scripted objects. Each object whose script needs fields set first is created
 * inactive, filled in, then activated.
 */
using UnityEngine;

// The game's two scenes, built in code: only the objects the scripts look for.
public static class Scenes
{
    public static void Register()
    {
        // Set before any scene is built. 1136 x 640 is not 3:2, so Common.IsiPhone4 returns false.
        Host.SetScreen(1136, 640);
        Host.RegisterScene("TitleScene", BuildTitle);
        Host.RegisterScene("GameScene", BuildGame);
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        // A null parent makes the object a root.
        go.transform.parent = parent;
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Make(name, parent.transform).AddComponent<T>();
    }

    static Transform BuildCamera()
    {
        // GameManager gives UIManager this name as its default camera, and UIAnchorCreator looks
        // it up with GameObject.Find, so the name must match.
        GameObject go = Make("UICamera", null);
        // At z -10 the camera sees objects at z 0, which lies between its near plane (0.3) and far
        // plane (100).
        go.transform.position = new Vector3(0, 0, -10);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 8;
        camera.nearClipPlane = 0.3f;
        camera.farClipPlane = 100;
        go.AddComponent<tk2dCamera>();
        return go.transform;
    }

    static void BuildTitle()
    {
        BuildCamera();
        // Built inactive so that Title.Awake runs once LogoImage and Text are set.
        GameObject go = Make("Title", null);
        go.SetActive(false);
        Title title = go.AddComponent<Title>();
        title.LogoImage = Child<tk2dSpriteFromTexture>(go, "Logo");
        title.LogoImage.transform.localPosition = new Vector3(0, 2, 0);
        title.Text = Child<tk2dTextMesh>(go, "Text");
        title.Text.transform.localPosition = new Vector3(0, -5, 0);
        title.Text.text = "Tap to start";
        TweenAlpha tween = title.Text.gameObject.AddComponent<TweenAlpha>();
        tween.Text = title.Text;
        tween.from = 1;
        tween.to = 0;
        tween.duration = 0.5f;
        // With duration 0.5, PingPong fades the text from 1 to 0 and back again once a second.
        tween.style = UITweener.Style.PingPong;
        // Left disabled, so the text keeps its alpha until something enables the tween.
        tween.enabled = false;
        go.SetActive(true);
    }

    static void BuildGame()
    {
        // The Desserts anchor hangs under the camera at local z 10, which puts it at world z 0.
        Make("Desserts", BuildCamera()).transform.localPosition = new Vector3(0, 0, 10);

        GameObject go = Make("Oven", null);
        go.SetActive(false);
        Oven oven = go.AddComponent<Oven>();
        oven.OvenParticle = Child<ParticleSystem>(go, "OvenParticle");
        oven.MaterialParticle = Child<ParticleSystem>(go, "MaterialParticle");
        oven.BakingTray = Child<tk2dSpriteFromTexture>(go, "BakingTray");
        oven.Cabinet = Child<tk2dSpriteFromTexture>(go, "Cabinet");
        oven.Fan = Child<tk2dSpriteFromTexture>(go, "Fan");
        oven.Stove = Child<tk2dSpriteFromTexture>(go, "Stove");
        go.SetActive(true);

        Make("Tutorial", null).AddComponent<Tutorial>();
        Make("TestButton", null).AddComponent<TestButton>();
    }
}
