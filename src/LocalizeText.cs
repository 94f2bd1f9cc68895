/*
 * Sets a Text to the localized string for LocalizationKey each time the object is enabled, falling
 * back to the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour
{
    public Text Txt;

    public string LocalizationKey;

    protected void Awake()
    {
        if(Txt == null)
        {
            Txt = GetComponent<Text>();
        }
    }

    protected void OnEnable()
    {
        if(!string.IsNullOrEmpty(LocalizationKey))
        {
            Txt.text = JsonLocalization.GetLanText(LocalizationKey);
        }
    }
}
