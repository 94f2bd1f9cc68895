/*
 * Declares an empty base class and an empty result subclass of it.
 */
using UnityEngine;

public class GameResult : StatThing
{

}

public class StatThing
{
}
