// Stands in for SpriteManager's PackedSprite: it keeps the index of the animation that plays; nothing is drawn.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public int playingAnim;

	public void PlayAnim(int index)
	{
		playingAnim = index;
	}
}
