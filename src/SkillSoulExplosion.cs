/// <summary>
/// Running the skill effect sets a ready flag, which OnSkillEffectFinish clears before the base
/// finish; GetAtt returns BaseAtt unchanged.
/// </summary>
public class SkillSoulExplosion : Skill
{
	protected bool _isExplosionReady;

	public int BaseAtt = 200;

	public SkillSoulExplosion()
	{
	}

	public int GetAtt()
	{
		return this.BaseAtt;
	}

	public bool GetIsExplosionReady()
	{
		return this._isExplosionReady;
	}

	public override void RunSkillEffect()
	{
		this._isExplosionReady = true;
	}

	public override void OnSkillEffectFinish()
	{
		this._isExplosionReady = false;
		base.OnSkillEffectFinish();
	}
}
