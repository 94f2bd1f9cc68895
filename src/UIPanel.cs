/*
 * Base panel that shows or hides its game object on open and close. When UseTimeStop is set,
 * enabling it sets Time.timeScale to 0 and disabling it sets the scale back to 1.
 */
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public bool UseTimeStop;

    #region UI Do
    public virtual void Reset() { }

    #region LC
    protected virtual void OnEnable()
    {
        if (this.UseTimeStop == true)
        {
            Time.timeScale = 0;
        }
    }

    protected virtual void OnDisable()
    {
        if (this.UseTimeStop == true)
        {
            Time.timeScale = 1;
        }
    }
    #endregion

    public virtual void RefreshPanel() { }
    public virtual void OpenPanel()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }

    #endregion
}
