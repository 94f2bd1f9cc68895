/*
 * Base item whose name, description, explanation, icon path and effect are overridden by
 * subclasses. The localized getters pass the returned keys to JsonLocalization.
 */
using UnityEngine;

public class Item
{
    public Item() {
    }

    public virtual string GetName() {
        return string.Empty;
    }
    
    /// <summary>
    /// name是wpn_mg_ln_name，根据规则去language.json中查找 key为“wpn_mg_ln_name”的 value
    /// </summary>
    /// <returns></returns>
    public virtual string GetLocalizedName() {
        return JsonLocalization.GetLanText(GetName());
    }
    public virtual string GetDescribe() {
        return string.Empty;
    }
    public virtual string GetLocalizedDescribe() {
        return JsonLocalization.GetLanText(GetDescribe());
    }
    
    /// <summary>
    /// 另外需要显示属性变化
    /// </summary>
    /// <returns></returns>
    public virtual string GetExplanation() {
        return string.Empty;
    }

    public virtual string GetLocalizedDescribeWithExplanation() {
        // The explanation is appended unlocalized after one space, as description + " " +
        // explanation. An empty or null explanation leaves the description alone.
        string explanation = GetExplanation();
        if (string.IsNullOrEmpty(explanation))
        {
            return GetLocalizedDescribe();
        }
        else
        {
            return GetLocalizedDescribe() + " " + explanation;
        }
    }
    public virtual string GetIconPath() {
        return string.Empty;
    }



    /// <summary>
    /// Empty here, so an item without an override does nothing when its effect runs.
    /// </summary>
    public virtual void RunEffect() { //item被选择的时候执行

    }
}
