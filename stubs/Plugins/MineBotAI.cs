// Stand-in for the A* Pathfinding Project's MineBotAI: no path search, it walks its transform straight towards target.
using UnityEngine;

public class MineBotAI : MonoBehaviour
{
	public Transform target;
	public float speed = 3f;
	bool canMove = true;

	void SetSpeed(float s) { speed = s; }
	void SetCanMove() { canMove = true; }
	void ResetCanMove() { canMove = false; }
	void EnableMove() { canMove = true; }
	void DisableMove() { canMove = false; }

	void Update()
	{
		if (!canMove || target == null) return;
		Vector3 to = target.position - transform.position;
		to.y = 0f;
		if (to.magnitude < 0.01f) return;
		transform.LookAt(transform.position + to);
		float step = speed * Time.deltaTime;
		transform.position = transform.position + (step < to.magnitude ? to.normalized * step : to);
	}
}
