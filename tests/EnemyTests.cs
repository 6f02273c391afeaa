/*
 * Builds a ShooterScene for each test, places enemies with s.Enemy and advances time with Host. It
 * then checks patrol targets, sight, chasing, damage and death. The tests that expect no error log
 * end with ShooterScene.NoErrors.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void PatrolWalksWayPointsInOrder()
	{
		ShooterScene s = new ShooterScene();
		// The player is put 500 back so the wolf only patrols, and its target steps to each
		// waypoint in the order given.
		s.player.transform.position = new Vector3(0, 0, -500);
		GenericEnemyControllerAiScript enemy = s.Enemy("wolf", Vector3.zero, Vector3.forward,
			new Vector3(0, 0, 25), new Vector3(25, 0, 25), new Vector3(25, 0, 60));
		Transform target = enemy.mineBotAIScript.target;
		Host.Frame();
		Assert.Equal(new Vector3(0, 0, 25), target.position);
		Host.RunFor(2.5f);
		Assert.Equal(new Vector3(25, 0, 25), target.position);
		Host.RunFor(5f);
		Assert.Equal(new Vector3(25, 0, 60), target.position);
		// An x above 5 shows that the enemy itself moved toward the waypoints' x of 25, not only
		// its target.
		Assert.True(enemy.transform.root.position.x > 5);
		ShooterScene.NoErrors();
	}

	[Fact]
	public void SeesPlayerTurnsChasesAttacksAndOthersJoin()
	{
		ShooterScene s = new ShooterScene();
		GenericEnemyControllerAiScript first = s.Enemy("wolf", new Vector3(3, 0, 10), Vector3.zero, new Vector3(-3, 0, -30));
		GenericEnemyControllerAiScript partner = s.Enemy("lion", new Vector3(15, 0, 5), new Vector3(20, 0, 5), new Vector3(15, 0, 5));
		Host.RunFor(4.5f);
		Assert.True(first.Attacking());
		Assert.True(s.health.total_health < 100);
		// The partner's target is at the origin, where the player stands, so it joined the chase
		// instead of patrolling.
		Assert.Equal(Vector3.zero, partner.mineBotAIScript.target.position);
		Assert.True(partner.transform.root.position.x < 14.8f);
		// Hit while aiming, it keeps facing the player.
		first.Hit(1);
		Host.RunFor(0.5f);
		Vector3 toPlayer = (Vector3.zero - first.transform.root.position).normalized;
		Assert.True(Vector3.Dot(first.transform.root.forward, toPlayer) > 0.99f);
		ShooterScene.NoErrors();
	}

	[Fact]
	public void PlayerOutOfSightIsNotAttacked()
	{
		ShooterScene s = new ShooterScene();
		GenericEnemyControllerAiScript enemy = s.Enemy("wolf", new Vector3(3, 0, 10), Vector3.zero, new Vector3(-3, 0, -30));
		// The box is centred at (0, 1, 0) and is 6 wide, so it encloses the origin where the
		// player stands.
		ShooterScene.Go("wall", "Untagged", null, new Vector3(0, 1, 0)).AddComponent<Collider>().size = new Vector3(6, 4, 6);
		Host.RunFor(4.5f);
		Assert.False(enemy.Attacking());
		Assert.Equal(100, s.health.total_health);
	}

	[Fact]
	public void ShotsKillEnemyWhichScoresAndReportsItsName()
	{
		ShooterScene s = new ShooterScene();
		GenericEnemyControllerAiScript enemy = s.Enemy("wolf", new Vector3(0, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 20));
		enemy.HealthLevel = 50;
		GenericEnemyHitScript hitScript = enemy.transform.root.GetComponent<GenericEnemyHitScript>();
		Host.RunFor(0.6f);
		// Two hits of 25 against 50 health: the enemy is alive after the first hit and dead after
		// the second.
		hitScript.Hit(25);
		Host.RunFor(0.6f);
		Assert.True(enemy.isAlive());
		hitScript.Hit(25);
		Host.RunFor(0.3f);
		Assert.False(enemy.isAlive());
		Assert.True(enemy.transform.root.Find("model").animation.IsPlaying("ANIM_DIE"));
		Assert.Contains("[GAME] Enemy Dead:wolf Killed:1", Host.log);
		Assert.Equal("+25", s.hud.text);
		Host.RunFor(3.2f);
		// A destroyed Unity object compares as false, so 3.2 s later the dead enemy has been
		// removed.
		Assert.False(enemy);
		ShooterScene.NoErrors();
	}
}
