/*
 * Singleton that loads the popup prefab from Resources in Awake and creates popups as children of
 * its own transform. Create passes the popup type, message and confirm, cancel and OK callbacks to
 * the prefab's PopupObj.Setup.
 */
using UnityEngine;
using UnityEngine.Events;

public class PopupManager : MonoBehaviour
{
    public static PopupManager Instance { get; private set; }

    const string POPUP_OBJ_PATH = "Popup/PopupObj";

    private GameObject _popupObj;

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// Every call makes a new popup, centred under this object at unit scale; if the prefab has no
    /// PopupObj it appears without setup.
    /// </summary>
    public void Create(ePopupType popupType, string msg = "", UnityAction confirm = null, UnityAction cancel = null, UnityAction ok = null)
    {
        var obj = Instantiate(_popupObj);
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        var popupObj = obj.GetComponent<PopupObj>();
        if (popupObj != null)
        {
            popupObj.Setup(popupType, msg, confirm, cancel, ok);
        }
    }

    void Initialize()
    {
        Instance = this;
        _popupObj = Resources.Load<GameObject>(POPUP_OBJ_PATH);
    }
}
