using UnityEngine;

/// <summary>
/// For Duration seconds TheGun scatters spiked traps that hurt the monsters they catch: the traps'
/// gun and bullets differ, the casting is that of SkillTraps.
/// </summary>
public class SkillSpikedTraps : SkillTraps
{
}
