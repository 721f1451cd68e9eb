/*
 * While UIManager.showParticles is set, spawns at most one particle per frame, roughly every 0.03
 * seconds. Each particle gets a random sprite, an x offset within one unit of this object and the
 * toDestroy tag, and lives 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public class MeteorParticles : MonoBehaviour
{
	public Sprite[] particles;
	public GameObject particle;

	public float speed;
	public float time;
	public float timer;
	public float cooldown;
	
	
	public virtual void Start()
	{
		cooldown = 0.03F;
		time = 0;
		timer = cooldown;
	}

	public virtual void Update()
	{
		if (UIManager.showParticles)
		{
			time += Time.deltaTime;
			if (time > timer)
			{
				StartCoroutine(InstantiateParticles());
				timer = time + cooldown;
			}
		}
	}

	public virtual IEnumerator InstantiateParticles()
	{

		GameObject clone = Instantiate(particle, new Vector2(transform.position.x - 1 + Random.value * 2, transform.position.y), transform.rotation);
		// The integer Random.Range excludes 8, so only indices 0 to 7 are picked.
		clone.GetComponent<SpriteRenderer>().sprite = particles[Random.Range(0, 8)];
		clone.transform.Translate(new Vector2(0, speed * Time.deltaTime));
		clone.tag = "toDestroy";
		Destroy(clone, 0.2F);
		yield return new WaitForSeconds(0.05F);
	}

	public virtual void Main()
	{
	}
}
