// Stand-in for 2D Toolkit's tk2dSpriteAnimator: the sprite animation component; nothing is animated.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
}
