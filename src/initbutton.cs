using UnityEngine;
using UnityEngine.EventSystems;

public class initbutton : MonoBehaviour
{
    GameObject lastSelect;
    void Start()
    {
        // Creates an empty object in the scene when this component starts.
        lastSelect = new GameObject();
    }
    void Update()
    {
    }
}
