// Stand-in for the three Camera Filter Pack image effects the game turns on and off (only `enabled` is used).
using UnityEngine;

public class CameraFilterPack_Drawing_Manga_FlashWhite : MonoBehaviour { }

public class CameraFilterPack_AAA_SuperHexagon : MonoBehaviour { }

public class CameraFilterPack_Light_Water2 : MonoBehaviour { }
