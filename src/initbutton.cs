/*
 * Keeps UI focus from being lost: when nothing is selected, it reselects the last selected object,
 * which starts as an empty placeholder GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class initbutton : MonoBehaviour
{
    GameObject lastSelect;
    void Start()
    {
        lastSelect = new GameObject();
    }
    void Update()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            EventSystem.current.SetSelectedGameObject(lastSelect);
        }
        else
        {
            lastSelect = EventSystem.current.currentSelectedGameObject;
        }
    }
}
