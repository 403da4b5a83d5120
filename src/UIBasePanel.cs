/*
 * Base for UI panels. A panel is shown by moving it under an anchor and hidden by parking it under
 * UIManager's disable zone, with OnShow and OnHide hooks for subclasses.
 */
using UnityEngine;

public abstract class UIBasePanel : MonoBehaviour
{
    public void Show(Transform parent, object data)
    {
        // The panel is reparented only when it has no parent or is parked, so one already under an
        // anchor stays there. Local position, rotation and scale are saved and restored so the new
        // parent does not change them.
        if (gameObject.transform.parent == null || gameObject.transform.parent == UIManager.Instance.DisableZone)
        {
            Vector3 pos = gameObject.transform.localPosition;
            Vector3 rot = gameObject.transform.localEulerAngles;
            Vector3 scale = gameObject.transform.localScale;
            gameObject.transform.parent = parent;
            gameObject.transform.localPosition = pos;
            gameObject.transform.localEulerAngles = rot;
            gameObject.transform.localScale = scale;
        }
        gameObject.SetActive(true);
        OnShow(data);
    }

    public void Hide()
    {
        Vector3 pos = gameObject.transform.localPosition;
        Vector3 rot = gameObject.transform.localEulerAngles;
        Vector3 scale = gameObject.transform.localScale;
        gameObject.transform.parent = UIManager.Instance.DisableZone;
        gameObject.transform.localPosition = pos;
        gameObject.transform.localEulerAngles = rot;
        gameObject.transform.localScale = scale;
        // The panel is deactivated before OnHide runs, so subclasses see it already inactive.
        gameObject.SetActive(false);
        OnHide();
    }

    protected virtual void OnShow(object data)
    {
    }

    protected virtual void OnHide()
    {
    }
}
