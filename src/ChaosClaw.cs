/*
 * Runs one claw through a cycle: it comes out at a slot angle and focuses, then either strikes or
 * is knocked back, and then hides again. Tweens chain these states through OnComplete callbacks,
 * and Update moves the claw from Focus to Attacking once FocusDuration has passed. Hits are
 * counted only during Focus, and enough attack power in that window cancels the strike. On hiding,
 * the claw frees its slot and notifies its controller through OnHidden, which lets the controller
 * schedule the next come-out.
 */
using DG.Tweening;
using UnityEngine;

public class ChaosClaw : EnemyBodyPart
{
    public delegate void OnHiddenDelegate(ChaosClaw cc);
    public enum EActState
    {
        Hidden,
        ComeOut,
        Focus,
        KnockBack,
        Attacking,
        AttackOkBack
    }
    public OnHiddenDelegate OnHidden;

    public Transform ParentWrap;
    public Transform AnmiShellParent;
    public EActState ActState;

    public float HiddenLocalY = 6;
    public float HiddenDurationMin = 1;
    public float HiddenDurationMax = 4;
    public float ComeOutLocalY = 3;
    public float ComeOutDuration = 1.5f;
    public float FocusDuration = 5;
    public float KnockBackDuration = 0.6f;
    public float AttackDuration = 0.5f;
    public float AttackEndLocalY;
    public int KnockBackHP = 800;

    public BossChaos.Style1Slot Slot;

    protected int _sumOnHitHP;
    protected float _focusStartTime;

    public void ActHidden()
    {
        ActState = EActState.Hidden;
        // Frees the slot taken in ActComeOut so another claw or tentacle can use it.
        Slot.IsUsing = false;
        Slot = null;
        // Clears the hit-bullet lists on every shell and on the claw itself, so the same bullets
        // can damage it again on its next appearance.
        var animShells = AnmiShellParent.GetComponentsInChildren<ShellBody>();
        for (int i = 0; i < animShells.Length; ++i)
        {
            animShells[i].CleanHitBulletIdxList();
        }
        CleanBulletIdxList();
        gameObject.SetActive(false);
        // The callback runs after the object is deactivated. ClawCtrl uses it to count hides and
        // schedule the next come-out.
        if (OnHidden != null)
        {
            OnHidden.Invoke(this);
        }
    }
    public void ActComeOut(BossChaos.Style1Slot slot, bool withSwing = false)
    {
        // Calls made while the claw is out are ignored, so a claw is never pulled into a second
        // slot.
        if(ActState != EActState.Hidden)
        {
            return;
        }
        ActState = EActState.ComeOut;
        gameObject.SetActive(true);
        // Sorting order grows by one on each appearance and is never lowered in this class.
        SR.sortingOrder += 1;
        _sumOnHitHP = 0;
        Slot = slot;
        Slot.IsUsing = true;

        SAnim.PlayAnimByName("ComeOut");
        // The parent wrap turns to the slot angle, and the claw itself moves only along local Y.
        // With the defaults it goes from 6 to 3 over 1.5 seconds and then enters Focus.
        ParentWrap.localEulerAngles = new Vector3(0, 0, slot.Angle);
        transform.localPosition = new Vector3(0, HiddenLocalY, 0);
        transform.DOLocalMoveY(ComeOutLocalY, ComeOutDuration).OnComplete(ActFocus);
        // The collider is off while the claw comes out, so no hits register before Focus.
        DisableMeat();
        HideAllAnimShell();
        Transform an = AnmiShellParent.Find("ComeOut");
        an.gameObject.SetActive(true);
    }
    public void ActFocus()
    {
        ActState = EActState.Focus;
        _focusStartTime = Time.time;
        SAnim.PlayAnimByName("Focus");
    }
    public void DisableMeat()
    {
        Colldr.enabled = false;
    }
    public void EnableMeat()
    {
        Colldr.enabled = true;
    }
    public void HideAllAnimShell()
    {
        for (int i = 0; i < AnmiShellParent.childCount; ++i)
        {
            AnmiShellParent.GetChild(i).gameObject.SetActive(false);
        }
    }
    public void ShowFocusShell(int frameIdx)
    {
        HideAllAnimShell();
        // Shell children are picked by name; for example, frameIdx 2 shows the child "Focus_2".
        Transform find = AnmiShellParent.Find("Focus_" + frameIdx);
        find.gameObject.SetActive(true);
    }
    public void ActAttack()
    {
        ActState = EActState.Attacking;
        SAnim.PlayAnimByName("Attacking");
        DisableMeat();
    }
    public void RunAttack()
    {

        HideAllAnimShell();
        Transform find = AnmiShellParent.Find("Attack");
        find.gameObject.SetActive(true);
        // Thrusts to AttackEndLocalY over AttackDuration, then retreats through ActAttackOkBack.
        transform.DOLocalMoveY(AttackEndLocalY, AttackDuration).OnComplete(ActAttackOkBack);
    }
    public void ActKnockBack()
    {
        ActState = EActState.KnockBack;
        DisableMeat();
        HideAllAnimShell();
        Transform find = AnmiShellParent.Find("ComeOut");
        find.gameObject.SetActive(true);
        SAnim.PlayAnimByName("ComeOut");
        // Both retreats recentre local X in 0.2 seconds and move back to HiddenLocalY, ending in
        // ActHidden.
        transform.DOLocalMoveX(0, 0.2f);
        transform.DOLocalMoveY(HiddenLocalY, KnockBackDuration).OnComplete(ActHidden);
    }
    public void ActAttackOkBack()
    {
        ActState = EActState.AttackOkBack;
        DisableMeat();
        HideAllAnimShell();
        Transform find = AnmiShellParent.Find("ComeOut");
        find.gameObject.SetActive(true);
        SAnim.PlayAnimByName("ComeOut");
        transform.DOLocalMoveX(0, 0.2f);
        transform.DOLocalMoveY(HiddenLocalY, KnockBackDuration).OnComplete(ActHidden);
    }
    protected override void OnHitOtherThings(Bullet bullet)
    {
        if (ActState == EActState.Focus)
        {
            // Example: with KnockBackHP 800, bullets of 300 each push the sum to 300, 600 and then
            // 900, so the third hit knocks the claw back. The sum resets on each come-out.
            _sumOnHitHP += bullet.GetAtt();
            if(_sumOnHitHP >= KnockBackHP)
            {
                ActKnockBack();
            }
        }
    }
    public void Update()
    {
        if (ActState == EActState.Focus)
        {
            // With the default FocusDuration of 5, a claw that entered Focus at 10 seconds attacks
            // on the first frame at or after 15, unless it is knocked back first.
            if(_focusStartTime + FocusDuration <= Time.time)
            {
                ActAttack();
            }
        }
    }
}
