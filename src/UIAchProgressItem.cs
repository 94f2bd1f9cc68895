using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component; both lifecycle methods do nothing.
/// </summary>
public class UIAchProgressItem : MonoBehaviour
{

    //************** Mono Life **************

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
