/*
 * Bullet subclass that declares no members of its own and uses Bullet's behaviour unchanged.
 */
using UnityEngine;

public class SilentBullet : Bullet {

}
