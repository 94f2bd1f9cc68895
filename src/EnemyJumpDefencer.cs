/*
 * Jumping enemy that exposes itself only in the air: on each jump it hides its shell and enables
 * its collider and physics body; on each landing, if alive, it shows the shell and disables both.
 * Awake starts it in the exposed state.
 */
using UnityEngine;

public class EnemyJumpDefencer : Enemy
{
    public ShellBody Shell;

    protected override void Awake()
	{
		base.Awake();
        if (Shell == null)
        {
             // If no shell is assigned, the first ShellBody among its children is used; without
             // one, only the collider and body are toggled.
             Shell = GetComponentInChildren<ShellBody>();
        }
        
        GoFlesh();
	}

    public void GoFlesh()
    {
        if (Shell != null)
        {
            Shell.gameObject.SetActive(false);
        }
        _collider.enabled = true;   
        _rgdBody.simulated= true;                
    }
    
    public void GoShell()
    {
        if (Shell != null)
        {
            Shell.gameObject.SetActive(true);
        }        
        _collider.enabled = false;       
        _rgdBody.simulated= false; 
    }    
    
    
    public override void OnJumpStateChangeDo()
	{
        // The base handling runs first, then the shell state is set for the new jump state.
        base.OnJumpStateChangeDo();
		if (_jumpMovement.State == JumpMovement.EState.Jump)
		{
		    GoFlesh();
	   	}
        else
        if (_jumpMovement.State == JumpMovement.EState.Stand && HasDead() == false)
		{
            GoShell();
		}
	}	
}
