/*
 * Reacts to four oven events broadcast through GameManager. Light on and off start and stop the
 * flame and material particle systems; show and hide toggle this object and the Cabinet sprite
 * object together. Each show reloads the four equipment textures by the sprite name of the
 * currently equipped item, so a change of equipment appears the next time the oven is shown.
 */
using UnityEngine;

/*
 * tray
 *      5x4
 */
/// <summary>
/// Lights the oven while baking and swaps equipment sprites when shown; the material particle
/// runs only with materials selected.
/// </summary>
public class Oven : MonoBehaviour
{
    public ParticleSystem OvenParticle;
    public ParticleSystem MaterialParticle;

    public tk2dSpriteFromTexture BakingTray;
    public tk2dSpriteFromTexture Cabinet;
    public tk2dSpriteFromTexture Fan;
    public tk2dSpriteFromTexture Stove;

    void Awake()
    {
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_LIGHT_ON, this, LightOn);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_LIGHT_OFF, this, LightOff);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_SHOW_BAKING_DESSERTS, this, Show);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_HIDE_BAKING_DESSERTS, this, Hide);
    }

    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_LIGHT_ON, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_LIGHT_OFF, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_SHOW_BAKING_DESSERTS, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_HIDE_BAKING_DESSERTS, this);
    }

    void LightOn(object data)
    {
        // Both particle fields are null-checked, so either may be left unassigned in the scene.
        if (OvenParticle != null)
        {
            OvenParticle.Play();
        }

        if (MaterialParticle != null)
        {
            // The material effect is decided fresh on every light-on from the current selection,
            // so it stops if the selection was emptied since the last bake.
            if (GameManager.Instance.MaterialManager.SelectedMaterials.Count > 0)
            {
                MaterialParticle.Play();
            }
            else
            {
                MaterialParticle.Stop();
            }
        }
    }

    void LightOff(object data)
    {
        if (OvenParticle != null)
        {
            OvenParticle.Stop();
        }

        if (MaterialParticle != null)
        {
            MaterialParticle.Stop();
        }
    }

    void Show(object data)
    {
        gameObject.SetActive(true);
        // The Cabinet object is switched explicitly in both Show and Hide, so it follows this
        // object's visibility.
        Cabinet.gameObject.SetActive(true);

        SetSprite();
    }

    void SetSprite()
    {
        EquipmentManager manager = GameManager.Instance.EquipmentManager;
        // The resource path is the folder plus the equipped item's sprite name; if nothing loads
        // or the asset is not a Texture2D, the cast yields null. ForceBuild rebuilds the sprite so
        // the new texture takes effect.
        BakingTray.texture = Resources.Load("Textures/BakingTray/" + manager.GetCurrentEquipment(EquipmentType.BAKING_TRAY).Sprite) as Texture2D;
        BakingTray.ForceBuild();

        Cabinet.texture = Resources.Load("Textures/Cabinet/" + manager.GetCurrentEquipment(EquipmentType.CABINET).Sprite) as Texture2D;
        Cabinet.ForceBuild();

        Fan.texture = Resources.Load("Textures/fan/" + manager.GetCurrentEquipment(EquipmentType.FAN).Sprite) as Texture2D;
        Fan.ForceBuild();

        Stove.texture = Resources.Load("Textures/Stove/" + manager.GetCurrentEquipment(EquipmentType.STOVE).Sprite) as Texture2D;
        Stove.ForceBuild();
    }

    void Hide(object data)
    {
        gameObject.SetActive(false);
        Cabinet.gameObject.SetActive(false);
    }
}
