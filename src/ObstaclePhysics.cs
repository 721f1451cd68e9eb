/*
 * Non-rotating obstacles fall at PlayerScript.gravity units per second, while rotating ones spin
 * at 20 × rotateSpeed degrees per second. Either kind is destroyed once no camera renders it.
 */
using UnityEngine;

[System.Serializable] public class ObstaclePhysics : MonoBehaviour
{
	public int gravity;

	public bool rotate;

	public int rotateSpeed;

	public virtual void Start()
	{
		gravity = PlayerScript.gravity;
	}

	public virtual void Update()
	{
		if (!rotate)
			transform.Translate(new Vector2(0, -gravity * Time.deltaTime));
		else
		{
			transform.Rotate(new Vector3(0, 0, 20 * rotateSpeed * Time.deltaTime));
			DestroyFunction();
		}
	}

	public virtual void OnBecameInvisible()
	{
		Destroy(gameObject);
	}

	public virtual void DestroyFunction()
	{
		// Screen point (0,0) is the bottom-left corner, so the parent is removed once this object
		// reaches the bottom edge.
		if (!(transform.position.y > Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).y))
		{
			Destroy(gameObject.transform.parent.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
