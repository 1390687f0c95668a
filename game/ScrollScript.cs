using UnityEngine;

[System.Serializable]
public class ScrollScript : MonoBehaviour
{
	public float speed;
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		// Scrolls the texture horizontally at a steady rate, wrapping the offset every unit.
		renderer.material.mainTextureOffset = new Vector2(Time.time * speed % 1, 0);
	}
}
