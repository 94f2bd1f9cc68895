/*
 * Keeps an in-use flag in step with the GameObject's active state. UseAbility activates the object
 * and sets Using, and DiscardAbility deactivates it and sets NotUsing; subclasses override both
 * and call the base.
 */
using UnityEngine;
using DG.Tweening;


// Ability是一个抽象接口
// 不作为实现，用于模拟实现接口功能

public class Ability : MonoBehaviour{
    public enum EState : int {
        NotUsing =0,
        Using = 1
    }
    public EState State = Ability.EState.NotUsing;

    #region 方法区
    public bool IsUsing(){
        return this.State == EState.Using;
    }
    #endregion

    public virtual void UseAbility() {
        gameObject.SetActive(true);
        this.State = EState.Using;
    }

    // 丢弃技能
    public virtual void DiscardAbility() {
        gameObject.SetActive(false);
        State = EState.NotUsing;
    }
}
