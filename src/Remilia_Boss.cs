/*
 * Runs a multi-phase boss fight as a chain of Unity coroutines. MainThread plays the phases in a
 * fixed order, alternating plain attacks with spell cards. Between phases it makes the boss
 * invincible, calls NextStatusInvoke and refills HP. Each phase is a Start/Stop pair: Start
 * launches a root coroutine by name, the root glides the boss to (0, 3.5) and then starts shooter
 * and mover coroutines by name, and Stop ends movement, runs attack-end handling and halts those
 * coroutines by name. The spear volleys of several phases share CreateGungnir, which builds a
 * 14-piece spear shape and attaches a purple follow-up shot to each piece.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// メイン敵キャラクタークラス：最小限の継承をしたもの 今回は紅魔郷のレミリア戦
/// </summary>
public class Remilia_Boss : BaseBoss {

	/// <summary>
	/// コンストラクター
	/// </summary>
	public Remilia_Boss () {

	}
	
	#region Gungnir
	/// <summary>
	/// Started by string name so that a matching StopCoroutine("Gungnir") can reach it, since Unity
	/// only stops coroutines by name when they were started with that name.
	/// </summary>
	private void StartGungnir () {
		StartCoroutine("Gungnir");
	}
	private void StopGungnir () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("Gungnir");
	}
	
	/// <summary>
	/// Glides to (0, 3.5) over 1.5 s with OutSine easing and waits the same 1.5 s, so shooting
	/// begins only once the move is done. It then hands off to GungnirShoot and ends.
	/// </summary>
	private IEnumerator Gungnir () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("GungnirShoot");
	}
	private IEnumerator GungnirShoot () {
		
		// Difficulty picks the pause between spears and their speed: Easy 1.5 s and 8, Normal 1.0
		// s and 10, every other difficulty 0.3 s and 15.
		float Dif_Span;
		float Dif_Speed;		
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Span = 1.5f;
				Dif_Speed = 8f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Span = 1.0f;
				Dif_Speed = 10f;
				break;
			default:
				Dif_Span = 0.3f;
				Dif_Speed = 15f;
				break;
		}
		
		float angle = 0f;
		// Alternates two muzzles 1.2 units right and then left of the boss, 1 unit below it, and
		// waits Dif_Span after each spear. On Normal one right-left cycle therefore takes 2 s.
		while (true) {
			// The aim runs from the muzzle, not the boss centre, to where the player is at this
			// instant, and it is recomputed for every spear.
			angle = Tools.GetAngle (getPosition() + new Vector2(1.2f, -1f), STGManager.PlayerPosition);
			ShotA[] Gunirs = CreateGungnir (getPosition() + new Vector2(1.2f, -1f), angle);
			foreach (ShotA Gunir_Data in Gunirs) {
				// All 14 pieces get identical first and later shot data with the same angle, so
				// the spear shape moves as one. The later values scale from Dif_Speed: on Normal
				// (10) the fourth and sixth become -3.5 and 8.
				Gunir_Data.SetFirstShotData(-4f, angle, 8f, 0.0f,
				                            null, ShotA.SDType.ABSOLUTE, true, true, null);
				Gunir_Data.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
				Gunir_Data.FireShot(false);
			}
			
			yield return new WaitForSeconds (Dif_Span);
			
			angle = Tools.GetAngle (getPosition() + new Vector2(-1.2f, -1f), STGManager.PlayerPosition);
			Gunirs = CreateGungnir (getPosition() + new Vector2(-1.2f, -1f), angle);
			foreach (ShotA Gunir_Data in Gunirs) {
				Gunir_Data.SetFirstShotData(-4f, angle, 8f, 0.0f,
				                            null, ShotA.SDType.ABSOLUTE, true, true, null);
				Gunir_Data.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
				Gunir_Data.FireShot(false);
			}
			
			yield return new WaitForSeconds (Dif_Span);
		}
	}
	
	/// <summary>
	/// ぐんぴ ただしダサい 完成しない方がいい
	/// </summary>
	/// <param name="Pos">Position.</param>
	/// <param name="Angle">Angle.</param>
	/// <param name="AFspeed">A F speed.</param>
	/// <param name="AFtime">A F time.</param>
	private ShotA[] CreateGungnir (Vector2 Pos, float Angle, float AFspeed = 20f, float AFtime = 0.5f) {
		
		// unitVec points along the aim and unitVec2 at right angles to it. Every one of the 14
		// positions is Pos plus multiples of these two, so the whole shape turns with Angle.
		Vector2 unitVec = Tools.GetUnitVector (Angle);
		Vector2 unitVec2 = Tools.GetUnitVector (Angle + 90f);
			
		ShotA[] output = new ShotA[14];
		float span = 0.5f;
		float span2 = 0.16f;
			
		// Six shaft pieces 0.5 apart, centred on Pos. For i = 0..5 the offsets along the aim are
		// 1.25, 0.75, 0.25, -0.25, -0.75 and -1.25, so output[0] is the forward-most piece and
		// output[3] sits 0.25 behind Pos.
		for (int i = 0; i < 6; i++) {
			output [i] = BulletFactory.CreateShotA (Pos + unitVec * (span * (2.5f - i)), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		}
			
		// The other eight pieces sit beside the shaft at ±0.16 sideways: a pair at 0.5 forward, a
		// pair at 1.0 forward, a pair at 0.5 back, and a wider pair at ±0.32 sideways and 0.25
		// forward. Callers pick pieces by index (GunWallMakeShoot uses 0, SpaceSpearShoot uses 3),
		// so this order must stay fixed.
		output [6] = BulletFactory.CreateShotA (Pos + unitVec * span + unitVec2 * span2, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [7] = BulletFactory.CreateShotA (Pos + unitVec * span * 2 + unitVec2 * span2, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [8] = BulletFactory.CreateShotA (Pos + unitVec * span + unitVec2 * -span2, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [9] = BulletFactory.CreateShotA (Pos + unitVec * span * 2 + unitVec2 * -span2, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [10] = BulletFactory.CreateShotA (Pos + unitVec * -span + unitVec2 * span2, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [11] = BulletFactory.CreateShotA (Pos + unitVec * -span + unitVec2 * -span2, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [12] = BulletFactory.CreateShotA (Pos +   unitVec * (span * 0.50f) + unitVec2 * (span2 * 2), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
		output [13] = BulletFactory.CreateShotA (Pos +   unitVec * (span * 0.50f) + unitVec2 * (-span2 * 2), BulletFactory.ShotAType.FIRE, ShotAInfo.Color.RED);
			
		// Each piece gets its own purple follow-up shot, handed over through AddShot with AFtime
		// (0.5 by default). The follow-up is built with AFspeed and its negation. Its angle is 180
		// plus a random offset in [-30, 30], drawn separately for each of the 14 pieces.
		foreach (ShotA shot_Data in output) {
			ShotA shot = BulletFactory.CreateShotA (Vector2.zero, BulletFactory.ShotAType.FIRE, ShotAInfo.Color.PURPLE);
			shot.SetFirstShotData(AFspeed, (180f + GameMaster.RandomRangef(-30, 30f)), -AFspeed, 0f,
			                      6f, ShotA.SDType.SEQUENCE, false, false, null);
			shot_Data.AddShot (AFtime, shot);
		}
			
		return output;
	}
	#endregion
	
	#region Cawsar
	/// <summary>
	/// とりあえず横動作
	/// </summary>
	/// <returns>The side.</returns>
	private IEnumerator ShowerSide () {
		yield return new WaitForSeconds (0.8f);
	}
	#endregion
	
	#region MyRegion
	/// <summary>
	/// Started by name so StopBloodRain can halt it with StopCoroutine.
	/// </summary>
	private void StartBloodRain () {
		StartCoroutine("BloodRain");
	}
	/// <summary>
	/// Lists every coroutine this phase starts by string, because StopCoroutine with a string only
	/// reaches coroutines started with that same string. It also ends every running
	/// BloodRainThread, including one halfway through a round. Any new named helper in this phase
	/// must be added here.
	/// </summary>
	private void StopBloodRain () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("BloodRain");
		StopCoroutine("BloodRainMv");
		StopCoroutine("BloodRainThread");
	}
	
	/// <summary>
	/// After the move to (0, 3.5), starts the random drift and spawns one helper familiar. It then
	/// starts a new BloodRainThread round every 5.5 s.
	/// </summary>
	private IEnumerator BloodRain () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("BloodRainMv");
		
		// The familiar is a pooled VOID-type enemy placed at the origin. Its behaviour comes from
		// the BallChecker unique action, which is given this boss's GameObject.
		Remilia_BloodRain_U.BallChecker MC = new Remilia_BloodRain_U.BallChecker(this.gameObject);
		FamiliarEnemy enemy1 = PoolEnemyFactory.CreateFamiliarEnemy(Vector3.zero, PoolEnemyFactory.OEType.VOID);
		enemy1.SetUniqueAction(MC);
		enemy1.startEnemy();
		
		// A BloodRainThread round lasts 4 s (four passes of two 0.5 s waits). With a 5.5 s period,
		// rounds never overlap and there is a 1.5 s gap between them.
		while (true) {
			StartCoroutine("BloodRainThread");
			yield return new WaitForSeconds (5.5f);
		}
	}
	
	private IEnumerator BloodRainThread () {
		// Difficulty sets ring size and speed: Easy 8 ways at 3.6, Normal 12 at 4.7, every other
		// difficulty 16 at 5.8.
		float Dif_Speed;
		int Dif_WayNum;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 3.6f;
				Dif_WayNum = 8;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 4.7f;
				Dif_WayNum = 12;
				break;
			default:
				Dif_Speed = 5.8f;
				Dif_WayNum = 16;
				break;
		}
		
		// Four passes. Each pass fires four rings, waits 0.5 s, fires four more rings turned by
		// half the gap between ways, and waits again. On Normal the gap is 360 / 12 = 30°, so the
		// second group starts at 15° and falls between the first group's knives.
		for (int Num = 0; Num < 4; Num++) {
			for (int i = 0; i < 4; i++) {
				// The four calls in a group are identical except for the 0.1 * i argument, which
				// takes the values 0, 0.1, 0.2 and 0.3.
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED,
				                           getPosition(), Dif_WayNum, 360f / Dif_WayNum,
				                           16f, 0f, -36f, 0f, Dif_Speed, ShotA.SDType.PLAYER,
				                           true, false, 0.1f * i, null, true);
			}
			yield return new WaitForSeconds (0.5f);
			for (int i = 0; i < 4; i++) {
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.KNIFE, ShotAInfo.Color.RED,
				                           getPosition(), Dif_WayNum, 360f / Dif_WayNum,
				                           16f, 360f / Dif_WayNum / 2f, -36f, 0f, Dif_Speed, ShotA.SDType.PLAYER,
				                           true, false, 0.1f * i, null, true);
			}
			yield return new WaitForSeconds (0.5f);
		}
	}
	
	
	/// <summary>
	/// Waits 1 s and then calls RandomMoveTo every 2 s, around (0, 3.5) with arguments (1, 0.5),
	/// using a 2 s OutSine move. Each move therefore lasts as long as the wait before the next one
	/// starts.
	/// </summary>
	private IEnumerator BloodRainMv () {
		yield return new WaitForSeconds (1f);
		while (true) {
			RandomMoveTo (new Vector2 (0f, 3.5f), new Vector2 (1f, 0.5f), 2f,
			              BaseEnemy.MovingOrder.moveType.OutSine);
			yield return new WaitForSeconds (2f);
		}
	}
	#endregion
	
	/// <summary>
	/// メイン処理
	/// </summary>
	protected override IEnumerator MainThread () {
		
		// The entrance runs with the boss invincible. Bullets are cleared over 1 s, other enemies
		// are removed, and the talk scene starts with this GameObject.
		IsInvincible = true; // 召喚演出
		STGManager.DeleteAllBulletTime (1f);
		STGManager.DeleteAllEnemy ();
		TalkSceneManager.StartTalkScene (TalkSceneManager.eTalkScene.STAGE4_BOSS, this.gameObject, true);
		// Each yield return null is a pause point: nothing after it runs until this coroutine is
		// resumed. Every phase below therefore stays active across its yield and is stopped only
		// after the resume.
		yield return null;
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.0f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return null;
		StartFinalRateDecrease ();
		// SendMessage looks up a method named "RemiliaStart" on the stage manager's GameObject at
		// runtime, so these strings must match method names there exactly.
		m_StageManager.SendMessage ("RemiliaStart");
		// The bullet-delete flag is cleared and invincibility lifted only now, after the talk and
		// the move, just before the first gauge and HP are set.
		STGManager.DeleteAllBulletFlag = false;
		IsInvincible = false;
		createHPGauge (new float[]{0f, 0.2f, 0.5f, 0.7f});
		
		// Phase order is Normal1, GunWall spell, Normal2, BloodRain spell, Normal3, SpaceSpear
		// spell, Normal4, EvilBall spell. Each phase starts at 60000 HP except the last, which
		// starts at 50000.
		SetHP (60000);
		StartNormal1 ();
		yield return null;
		StopNormal1 ();
		// Transition pattern: the boss is invincible while NextStatusInvoke(1f) runs and the
		// coroutine waits. It becomes vulnerable again, and HP is refilled, only after the resume
		// and before the next Start call.
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		IsInvincible = false;
		SetHP (60000);
	
		
		// Spell framing: the effect status is switched, the stage manager is notified and the
		// cut-in starts before the pattern. After Stop, the reverse happens, then the spell-out
		// sound plays and GetSpellScore awards the bonus, 1500 here.
		SetEffectStatus (BaseBoss.eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage ("RemiliaSpellStart");
		CutInStart ();
		StartGunWall();
		yield return null;
		StopGunWall ();
		SetEffectStatus (BaseBoss.eBossEffectStatus.Normal);
		m_StageManager.SendMessage ("RemiliaSpellEnd");
		AudioManager.PlaySound ("BossSpellOut");
		GetSpellScore (1500);
		
		
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		IsInvincible = false;
		SetHP (60000);
		
		StartNormal2 ();
		yield return null;
		StopNormal2 ();
		
		
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		IsInvincible = false;
		SetHP (60000);
		
		SetEffectStatus (BaseBoss.eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage ("RemiliaSpellStart");
		CutInStart ();
		StartBloodRain();
		yield return null;
		StopBloodRain ();
		SetEffectStatus (BaseBoss.eBossEffectStatus.Normal);
		m_StageManager.SendMessage ("RemiliaSpellEnd");
		AudioManager.PlaySound ("BossSpellOut");
		// The BloodRain spell awards the largest bonus of the four spells, 5000.
		GetSpellScore (5000);
		
		
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		createHPGauge (new float[]{0f, 0.4f});
		IsInvincible = false;
		SetHP (60000);
		
		StartNormal3 ();
		yield return null;
		StopNormal3 ();
		
		
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		IsInvincible = false;
		SetHP (60000);
		
		SetEffectStatus (BaseBoss.eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage ("RemiliaSpellStart");
		CutInStart ();
		StartSpaceSpear ();
		yield return null;
		StopSpaceSpear ();
		SetEffectStatus (BaseBoss.eBossEffectStatus.Normal);
		m_StageManager.SendMessage ("RemiliaSpellEnd");
		AudioManager.PlaySound ("BossSpellOut");
		GetSpellScore (3000);
		
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		createHPGauge (new float[]{0f, 0.6f});
		IsInvincible = false;
		createHPGauge (new float[]{0f, 0.3f});
		SetHP (60000);
		
		StartNormal4 ();
		yield return null;
		StopNormal4 ();
		
		IsInvincible = true;
		NextStatusInvoke (1f);
		yield return null;
		IsInvincible = false;
		// The final spell phase gets 50000 HP instead of 60000.
		SetHP (50000);
		
		SetEffectStatus (BaseBoss.eBossEffectStatus.SpellAttack);
		m_StageManager.SendMessage ("RemiliaSpellStart");
		CutInStart ();
		StartEvilBall ();
		yield return null;
		StopEvilBall ();
		
		SetEffectStatus (BaseBoss.eBossEffectStatus.Normal);
		m_StageManager.SendMessage ("RemiliaSpellEnd");
		AudioManager.PlaySound ("BossSpellOut");
		GetSpellScore (4000);
		
		// The boss stays invincible while DeadThread runs. DeadThread is started from an
		// IEnumerator rather than a name, so no StopCoroutine(string) call in this class affects
		// it.
		IsInvincible = true;
		StartCoroutine (DeadThread ());
		// RemiliaFinish is sent right after DeadThread starts, without waiting for it to end.
		m_StageManager.SendMessage ("RemiliaFinish");
	}
	
	/// <summary>
	/// Started by name so StopEvilBall can reach it.
	/// </summary>
	private void StartEvilBall () {
		StartCoroutine("EvilBall");
	}
	/// <summary>
	/// Stops every coroutine this phase starts by string, including any EvilBallShoot still between
	/// its two spears.
	/// </summary>
	private void StopEvilBall () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("EvilBall");
		StopCoroutine("EvilBallShoot");
		StopCoroutine("EvilBallMv");
	}
	
	/// <summary>
	/// Waits only 1 s after the 1.5 s move before starting the drift, so the drift's own 1 s delay
	/// covers the rest of the glide. It then spawns one VOID familiar carrying the EvilBall
	/// BallChecker, waits 1.5 s more, and fires a mirrored pair every 1.5 s.
	/// </summary>
	private IEnumerator EvilBall () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1f);
		StartCoroutine("EvilBallMv");
		
		Remilia_EvilBall_U.BallChecker MC = new Remilia_EvilBall_U.BallChecker(this.gameObject);
		FamiliarEnemy enemy1 = PoolEnemyFactory.CreateFamiliarEnemy(Vector3.zero, PoolEnemyFactory.OEType.VOID);
		enemy1.SetUniqueAction(MC);
		enemy1.startEnemy();
		
		yield return new WaitForSeconds (1.5f);
		while (true) {
			// The float becomes EvilBallShoot's L parameter; StartCoroutine with a string accepts
			// at most one argument.
			StartCoroutine("EvilBallShoot", 1f);
			yield return new WaitForSeconds (1.5f);
			StartCoroutine("EvilBallShoot", -1f);
			yield return new WaitForSeconds (1.5f);
		}
	}
	/// <summary>
	/// L picks the side. With L = 1 the first spear leaves from 1.2 left of the boss and the
	/// second, 0.2 s later, from 1.2 right; L = -1 swaps them. Each spear aims at the player's
	/// position at its own moment of firing.
	/// </summary>
	private IEnumerator EvilBallShoot (float L) {
		EvilBallMakeShoot(getPosition() + new Vector2(-1.2f * L, -1f), STGManager.PlayerPosition);
		yield return new WaitForSeconds (0.2f);
		EvilBallMakeShoot(getPosition() + new Vector2(1.2f * L, -1f), STGManager.PlayerPosition);
	}
	/// <summary>
	/// The spear setup matches GungnirShoot, but Dif_Speed is also passed as AFspeed, so the
	/// follow-up shots scale with difficulty too: Easy 5.5, Normal 10, other 15. On Normal,
	/// SetShotData gets 10, -3.5 and 8.
	/// </summary>
	private void EvilBallMakeShoot (Vector2 position, Vector2 targetPosition) {
		float Dif_Speed;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 5.5f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 10f;
				break;
			default:
				Dif_Speed = 15f;
				break;
		}
		float angle = Tools.GetAngle (position, targetPosition);
		ShotA[] Gunirs = CreateGungnir (position, angle, Dif_Speed);
		foreach (ShotA Gunir_Data in Gunirs) {
			Gunir_Data.SetFirstShotData(-4f, angle, 8f, 0.0f,
			                            null, ShotA.SDType.ABSOLUTE, true, true, null);
			Gunir_Data.SetShotData(0.5f, Dif_Speed, null, -Dif_Speed * 0.35f, null, Dif_Speed * 0.8f, ShotA.SDType.ABSOLUTE);
			Gunir_Data.FireShot(false);
		}
	}
	
	private IEnumerator EvilBallMv () {
		yield return new WaitForSeconds (1f);
		while (true) {
			RandomMoveTo (new Vector2 (0f, 3.5f), new Vector2 (1f, 0.5f), 2f,
			              BaseEnemy.MovingOrder.moveType.OutSine);
			yield return new WaitForSeconds (2f);
		}
	}
	
	/// <summary>
	/// Started by name so StopGunWall can halt it.
	/// </summary>
	private void StartGunWall () {
		StartCoroutine("GunWall");
	}
	/// <summary>
	/// The names must match the strings passed to StartCoroutine exactly, including the spelling
	/// GunWallFmiliaThread.
	/// </summary>
	private void StopGunWall () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("GunWall");
		StopCoroutine("GunWallShoot");
		StopCoroutine("GunWallFmiliaThread");
		StopCoroutine("GunWallMv");
	}
	
	/// <summary>
	/// One cycle is a spear pair with L = 1, a 1.5 s wait, a pair with L = -1, a 1 s wait, a burst
	/// of nine familiars and a 1.5 s wait: 4 s in all.
	/// </summary>
	private IEnumerator GunWall () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("GunWallMv");
		while (true) {
			StartCoroutine("GunWallShoot", 1f);
			yield return new WaitForSeconds (1.5f);
			StartCoroutine("GunWallShoot", -1f);
			yield return new WaitForSeconds (1f);
			StartCoroutine("GunWallFmiliaThread");
			yield return new WaitForSeconds (1.5f);
		}
	}
	/// <summary>
	/// Targets are fixed world points, not offsets from the boss. L = 1 aims the first spear at
	/// (-5, -3) and the second at (-5, -1); L = -1 mirrors both to x = 5.
	/// </summary>
	private IEnumerator GunWallShoot (float L) {
		GunWallMakeShoot(getPosition() + new Vector2(-1.2f * L, -1f), new Vector2(-5f * L, -3f));
		yield return new WaitForSeconds (0.2f);
		GunWallMakeShoot(getPosition() + new Vector2(1.2f * L, -1f), new Vector2(-5f * L, -1f));
	}
	/// <summary>
	/// Only Gunirs[0], the forward-most shaft piece, carries a Gun unique action holding the target
	/// point. Every piece uses fixed speeds 20, -7 and 16 whatever the difficulty, plus
	/// CreateGungnir's default AFspeed of 20 and AFtime of 0.5.
	/// </summary>
	private void GunWallMakeShoot (Vector2 position, Vector2 targetPosition) {
		float angle = Tools.GetAngle (position, targetPosition);
		ShotA[] Gunirs = CreateGungnir (position, angle);
		Remilia_GunWall_U.Gun Unique = new Remilia_GunWall_U.Gun(targetPosition);
		Gunirs[0].SetUniqueAction(Unique);
		foreach (ShotA Gunir_Data in Gunirs) {
			Gunir_Data.SetFirstShotData(-4f, angle, 8f, 0.0f,
			                            null, ShotA.SDType.ABSOLUTE, true, true, null);
			Gunir_Data.SetShotData(0.5f, 20f, null, -7f, null, 16f, ShotA.SDType.ABSOLUTE);
			Gunir_Data.FireShot(false);
		}
	}
	
	/// <summary>
	/// Spawns nine ENEMY_CIRCLE familiars at the boss, 0.05 s apart (0.45 s in all). Each gets a
	/// Bfamilia action with a random value in [3, 5] and an angle toward the player, measured from
	/// the new enemy, plus up to 35° of jitter either way.
	/// </summary>
	private IEnumerator GunWallFmiliaThread () {
		for (int i = 0; i < 9; i++) {
			FamiliarEnemy enemy = PoolEnemyFactory.CreateFamiliarEnemy(this.transform.position + Vector3.zero, PoolEnemyFactory.OEType.ENEMY_CIRCLE);
			Remilia_GunWall_U.Bfamilia move = new Remilia_GunWall_U.Bfamilia(GameMaster.RandomRangef(3f, 5f), enemy.getAngleToPlayer () + GameMaster.RandomRangef (-35f, 35f), 0f, 0f);
			enemy.SetUniqueAction(move);
			enemy.startEnemy();
			yield return new WaitForSeconds (0.05f);
		}
	}
	
	private IEnumerator GunWallMv () {
		yield return new WaitForSeconds (1f);
		while (true) {
			RandomMoveTo (new Vector2 (0f, 3.5f), new Vector2 (1f, 0.5f), 2f,
			              BaseEnemy.MovingOrder.moveType.OutSine);
			yield return new WaitForSeconds (2f);
		}
	}
	
	#region Normal 「通常弾幕」
	private void StartNormal1 () {
		StartCoroutine("Normal1");
	}
	/// <summary>
	/// NormalMV is started under the same name by all four Normal phases, so each Stop method for
	/// those phases halts it.
	/// </summary>
	private void StopNormal1 () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("Normal1");
		StopCoroutine("Normal1AtThread1");
		StopCoroutine("Normal1AtThread2");
		StopCoroutine("NormalMV");
	}
	
	/// <summary>
	/// The root ends once its three children are running. Stopping it by name afterwards has no
	/// effect, so the children must be stopped individually.
	/// </summary>
	private IEnumerator Normal1 () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("Normal1AtThread1");
		StartCoroutine("Normal1AtThread2");
		StartCoroutine("NormalMV");
	}
	
	private IEnumerator Normal1AtThread1 () {
		float Dif_Speed;
		int Dif_WayNum;
		float Dif_Span;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 3f;
				Dif_WayNum = 13;
				Dif_Span = 0.42f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 4f;
				Dif_WayNum = 18;
				Dif_Span = 0.36f;
				break;
			default:
				Dif_Speed = 5f;
				Dif_WayNum = 23;
				Dif_Span = 0.3f;
				break;
		}
		
		float angle = 0f;
		// Each tick fires two rings 2° apart, then turns by a third of the way gap. On Normal that
		// is 18 ways, a 20° gap and a 6.67° turn every 0.36 s. After three ticks the rings line up
		// with their start again, because a ring repeats every gap.
		while (true) {
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_L, ShotAInfo.Color.RED, 
			                           getPosition(), Dif_WayNum, 360f / Dif_WayNum, Dif_Speed,
			                           angle);
			BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_L, ShotAInfo.Color.RED, 
			                           getPosition(), Dif_WayNum, 360f / Dif_WayNum, Dif_Speed,
			                           angle + 2f);
			angle += 360f / Dif_WayNum / 3f;
			yield return new WaitForSeconds (Dif_Span);
		}
	}
	private IEnumerator Normal1AtThread2 () {
		float Dif_Speed;
		int Dif_WayNum;
		float Dif_Span;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 2.4f;
				Dif_WayNum = 9;
				Dif_Span = 0.42f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 3.2f;
				Dif_WayNum = 14;
				Dif_Span = 0.3f;
				break;
			default:
				Dif_Speed = 4f;
				Dif_WayNum = 18;
				Dif_Span = 0.2f;
				break;
		}
		
		float angle = 0f;
		while (true) {
			// A burst fires four rings at the same angle, with waits of 0.1, 0.15 (after the
			// second ring), 0.1 and 0.1 s, 0.45 s in all. It then waits Dif_Span and turns by a
			// third of the gap. On Normal that is 14 ways, a gap of about 25.7°, a turn of about
			// 8.57° and one burst every 0.75 s.
			for (int i = 0; i < 4; i++) {
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, ShotAInfo.Color.PURPLE, 
				                           getPosition(), Dif_WayNum, 360f / Dif_WayNum, Dif_Speed,
				                           angle);
				if (i == 1) {
					yield return new WaitForSeconds (0.15f);
				} else {
					yield return new WaitForSeconds (0.1f);
				}
			}
			angle += 360f / Dif_WayNum / 3f;
			yield return new WaitForSeconds (Dif_Span);
		}
	}
	
	/// <summary>
	/// Shared drift for all four Normal phases: a 1 s delay, then a 2 s RandomMoveTo around (0,
	/// 3.5) every 2 s.
	/// </summary>
	private IEnumerator NormalMV () {
		yield return new WaitForSeconds (1f);
		while (true) {
			RandomMoveTo (new Vector2 (0f, 3.5f), new Vector2 (1f, 0.5f), 2f,
			              BaseEnemy.MovingOrder.moveType.OutSine);
			yield return new WaitForSeconds (2f);
		}
	}
	#endregion
	
	
	#region Normal 「通常弾幕」 Normal1を変えよう
	private void StartNormal2 () {
		StartCoroutine("Normal2");
	}
	private void StopNormal2 () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("Normal2");
		StopCoroutine("Normal2RotWayThread");
		StopCoroutine("Normal2RotWayThread2");
		StopCoroutine("NormalMV");
	}
	
	
	private IEnumerator Normal2 () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("Normal2RotWayThread");
		StartCoroutine("Normal2RotWayThread2");
		StartCoroutine("NormalMV");
	}
	
	private IEnumerator Normal2RotWayThread () {
		int Dif_WayNum;
		float Dif_Span;
		float Dif_Speed;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_WayNum = 8;
				Dif_Span = 0.48f;
				Dif_Speed = 3.2f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_WayNum = 9;
				Dif_Span = 0.4f;
				Dif_Speed = 4.3f;
				break;
			default:
				Dif_WayNum = 10;
				Dif_Span = 0.33f;
				Dif_Speed = 5.5f;
				break;
		}
		
		float angle = 0f;
		
		// An endless loop in which i only supplies parity. Even passes fire red rings at 0° and
		// odd passes fire blue rings turned by half the gap, so the colours interleave; on Normal
		// the gap is 40° and the blue offset 20°. The base angle is reset every pass, so the
		// pattern never rotates over time.
		for (int i = 0;;i++) {
			ShotAInfo.Color col;
			if (i % 2 == 0) {
				col = ShotAInfo.Color.RED;
				angle = 0;
			} else {
				col = ShotAInfo.Color.BLUE;
				angle = 360f / Dif_WayNum / 2;
			}
			
			float Span = 2f;
			// Starts 2° before the base angle and steps +2° six times, giving base -2, 0, 2, 4, 6
			// and 8. The 0.03 * z argument runs from 0 to 0.15 across the six copies.
			float Angle = angle - 2f * Span / 2;
			for (int z = 0; z < 6; z++) {
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, col, 
				                           getPosition(), Dif_WayNum, 360f / Dif_WayNum, Dif_Speed,
				                           Angle, 1f, 0f, null, ShotA.SDType.PLAYER, true, true, 0.03f * z, null, true);
				Angle += Span;
			}
			yield return new WaitForSeconds (Dif_Span);
		}
	}
	
	
	private IEnumerator Normal2RotWayThread2 () {
		int Dif_WayNum;
		float Dif_Span;
		float Dif_Speed;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_WayNum = 6;
				Dif_Span = 0.46f;
				Dif_Speed = 2.8f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_WayNum = 7;
				Dif_Span = 0.39f;
				Dif_Speed = 3.7f;
				break;
			default:
				Dif_WayNum = 8;
				Dif_Span = 0.33f;
				Dif_Speed = 4.5f;
				break;
		}
		
		float angle = 0f;
		
		for (int i = 0;;i++) {
			ShotAInfo.Color col;
			if (i % 2 == 0) {
				col = ShotAInfo.Color.RED;
				angle = 0;
			} else {
				col = ShotAInfo.Color.BLUE;
				angle = 360f / Dif_WayNum / 2;
			}
			
			float Span = 2f;
			// Mirrors Normal2RotWayThread: it starts 2° past the base and steps -2° five times
			// (+2, 0, -2, -4, -6), so its copies fan the other way. On Normal: 7 ways, a gap of
			// about 51.4°, and a blue offset of about 25.7°.
			float Angle = angle + 2f * Span / 2;
			for (int z = 0; z < 5; z++) {
				BulletFactory.CreateNWay01(BulletFactory.ShotAType.NORMAL_M, col, 
				                           getPosition(), Dif_WayNum, 360f / Dif_WayNum, Dif_Speed,
				                           Angle, 1f, 0f, null, ShotA.SDType.PLAYER, true, true, 0.03f * z, null, true);
				Angle -= Span;
			}
			yield return new WaitForSeconds (Dif_Span);
		}
	}

	#endregion
	
	
	#region Normal 「通常弾幕」 Normal2を変えないよ
	private void StartNormal3 () {
		StartCoroutine("Normal3");
	}
	private void StopNormal3 () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("Normal3");
		StopCoroutine("Normal3BrockShoot");
		StopCoroutine("NormalMV");
	}
	
	private IEnumerator Normal3 () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("Normal3BrockShoot");
		StartCoroutine("NormalMV");
	}
	
	/// <summary>
	/// Three muzzle points lie 0.7 from the boss at Angle - 25, Angle and Angle + 25, but all three
	/// fire along Angle, so the shots leave as parallel columns. The three calls differ only in
	/// position and in the null, 0.14 and 0.28 arguments.
	/// </summary>
	private void Normal3ShootBrock (float Speed, float Angle) {
		float len = 0.7f;
		Vector2 pos1 = this.getPosition() + new Vector2 (len * Mathf.Cos ((Angle-25)*Mathf.Deg2Rad), len * Mathf.Sin ((Angle-25)*Mathf.Deg2Rad));
		Vector2 pos2 = this.getPosition() + new Vector2 (len * Mathf.Cos ((Angle)   *Mathf.Deg2Rad), len * Mathf.Sin ((Angle)   *Mathf.Deg2Rad));
		Vector2 pos3 = this.getPosition() + new Vector2 (len * Mathf.Cos ((Angle+25)*Mathf.Deg2Rad), len * Mathf.Sin ((Angle+25)*Mathf.Deg2Rad));
		BulletFactory.CreateSeriesShot01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.BLUE,
		                                  pos1, 3, 0.1f, Speed, Angle,
		                                  0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, null, true);
		
		BulletFactory.CreateSeriesShot01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.BLUE,
		                                  pos2, 3, 0.1f, Speed, Angle,
		                                  0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, 0.14f, true);
		
		BulletFactory.CreateSeriesShot01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.BLUE,
		                                  pos3, 3, 0.1f, Speed, Angle,
		                                  0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, 0.28f, true);
	}
	
	private IEnumerator Normal3BrockShoot () {
		float Dif_Speed;
		float Dif_Span;
		float Dif_Num;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 3.5f;
				Dif_Span = 0.13f;
				Dif_Num = 4f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 4.5f;
				Dif_Span = 0.08f;
				Dif_Num = 5f;
				break;
			default:
				Dif_Speed = 5.5f;
				Dif_Span = 0.06f;
				Dif_Num = 6f;
				break;
		}
		float angle = 0f;
		while (true) {
			// Three blocks 120° apart, so each tick covers the circle in thirds.
			Normal3ShootBrock (Dif_Speed, 0 + angle);
			Normal3ShootBrock (Dif_Speed, 120 + angle);
			Normal3ShootBrock (Dif_Speed, 240 + angle);
			// On Normal the turn per tick is (360 / 5 / 3 + 5 / 5) / 2 = 12.5° every 0.08 s. Easy
			// gives 15.625° every 0.13 s, and other difficulties about 10.42° every 0.06 s.
			// Dif_Num is a float, so 5 / Dif_Num does not truncate.
			angle += (360f / Dif_Num / 3f + 5 / Dif_Num) / 2;
			yield return new WaitForSeconds (Dif_Span);
		}
	}
	
	private IEnumerator Normal3CircleShoot () {
		float Dif_Speed;
		int Dif_Num;
		float Dif_WaySpan;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 4.5f;
				Dif_Num = 14;
				Dif_WaySpan = 25;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 5.5f;
				Dif_Num = 20;
				Dif_WaySpan = 45;
				break;
			default:
				Dif_Speed = 5.5f;
				Dif_Num = 15;
				Dif_WaySpan = 25;
				break;
		}
		
		float radius = 0.7f;
		float angle = 0f;
		float angle2 = 0f;
		float angle3 = 0f;
		while (true) {
			angle2 = angle + 120f;
			angle3 = angle + 240f;
			// Three muzzles on a 0.7 radius at angle, angle + 120 and angle + 240. Each one fires
			// a 3-way spread of Dif_WaySpan along its own angle in three calls, with 0.1 * i
			// taking the values 0, 0.1 and 0.2.
			Vector2 pos1 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle*Mathf.Deg2Rad), radius * Mathf.Sin (angle*Mathf.Deg2Rad));
			Vector2 pos2 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle2*Mathf.Deg2Rad), radius * Mathf.Sin (angle2*Mathf.Deg2Rad));
			Vector2 pos3 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle3*Mathf.Deg2Rad), radius * Mathf.Sin (angle3*Mathf.Deg2Rad));
			
			for (int i = 0; i < 3; i++) {
				BulletFactory.CreateNWay01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.PURPLE, pos1,
				                            3, Dif_WaySpan, Dif_Speed,
				                            angle, 0f, 0f, null, ShotA.SDType.ABSOLUTE,
				                            true, false, 0.1f * i, null, false);
				BulletFactory.CreateNWay01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.PURPLE, pos2,
				                            3, Dif_WaySpan, Dif_Speed,
				                            angle2, 0f, 0f, null, ShotA.SDType.ABSOLUTE,
				                            true, false, 0.1f * i, null, false);
				BulletFactory.CreateNWay01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.PURPLE, pos3,
				                            3, Dif_WaySpan, Dif_Speed,
				                            angle3, 0f, 0f, null, ShotA.SDType.ABSOLUTE,
				                            true, false, 0.1f * i, null, false);
			}

			angle += Dif_WaySpan / 2;
			// 1 / (360 / span) equals span / 360 seconds: 0.125 s for a span of 45 and about 0.069
			// s for 25. Together with the half-span turn, the circle is swept at 180° per second.
			yield return new WaitForSeconds (1f / (360f / Dif_WaySpan));
		}
	}
	#endregion
	
	
	#region Normal 「通常弾幕」
	private void StartNormal4 () {
		StartCoroutine("Normal4");
	}
	/// <summary>
	/// Stops every named coroutine of this phase, including the shared NormalMV.
	/// </summary>
	private void StopNormal4 () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("Normal4");
		StopCoroutine("Normal4CircleShoot");
		StopCoroutine("Normal4CircleShoot2");
		StopCoroutine("NormalMV");
	}
	
	private IEnumerator Normal4 () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("Normal4CircleShoot");
		StartCoroutine("Normal4CircleShoot2");
		StartCoroutine("NormalMV");
	}
	
	/// <summary>
	/// ハートブレイク
	/// </summary>
	/// <returns>The circle shoot.</returns>
	private IEnumerator Normal4CircleShoot () {
		float Dif_Speed;
		float Dif_TimeSpan;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 2.7f;
				Dif_TimeSpan = 0.35f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 3.5f;
				Dif_TimeSpan = 0.2f;
				break;
			default:
				Dif_Speed = 4f;
				Dif_TimeSpan = 0.14f;
				break;
		}
		
		float radius = 0.9f;
		float angle = 0f;
		float angle1 = 0f;
		float angle2 = 0f;
		float angle3 = 0f;
		// Odd ticks add 60°, so consecutive volleys place their muzzles on the six corners of a
		// hexagon. The base advances 300 / 31, about 9.68°, per tick, and the wait is half of
		// Dif_TimeSpan: 0.1 s on Normal.
		for (int count = 0;;count++) {
			if (count % 2 == 0) {
				angle1 = angle;
			} else {
				angle1 = angle + 60;
			}
			angle2 = angle1 + 120f;
			angle3 = angle1 + 240f;
			// The muzzles lie on a 0.9 radius, and each CreateParallelShot01 group of 5 fires
			// along its own muzzle angle, so every group heads outward from the boss.
			Vector2 po1 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle1*Mathf.Deg2Rad), radius * Mathf.Sin (angle1*Mathf.Deg2Rad));
			Vector2 po2 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle2*Mathf.Deg2Rad), radius * Mathf.Sin (angle2*Mathf.Deg2Rad));
			Vector2 po3 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle3*Mathf.Deg2Rad), radius * Mathf.Sin (angle3*Mathf.Deg2Rad));
			
			BulletFactory.CreateParallelShot01 (BulletFactory.ShotAType.NORMAL_M,
			                                    ShotAInfo.Color.RED, po1,
			                                    5, 0.25f, Dif_Speed, angle1);
			BulletFactory.CreateParallelShot01 (BulletFactory.ShotAType.NORMAL_M,
			                                    ShotAInfo.Color.RED, po2,
			                                    5, 0.25f, Dif_Speed, angle2);
			BulletFactory.CreateParallelShot01 (BulletFactory.ShotAType.NORMAL_M,
			                                    ShotAInfo.Color.RED, po3,
			                                    5, 0.25f, Dif_Speed, angle3);
			angle += 300f / 31 ;
			yield return new WaitForSeconds (Dif_TimeSpan / 2  );
		}
	}
	/// <summary>
	/// 3連鎖
	/// </summary>
	/// <returns>The circle shoot.</returns>
	private IEnumerator Normal4CircleShoot2 () {
		float Dif_Speed;
		float Dif_TimeSpan;
		switch (GameMaster.GameDifficulty) {
			case GameMaster.eDifficulty.Easy:
				Dif_Speed = 3.2f;
				Dif_TimeSpan = 0.54f;
				break;
			case GameMaster.eDifficulty.Normal:
				Dif_Speed = 4.5f;
				Dif_TimeSpan = 0.3f;
				break;
			default:
				Dif_Speed = 5f;
				Dif_TimeSpan = 0.20f;
				break;
		}
		
		float radius = 0.9f;
		float angle = 0f;
		float angle1 = 0f;
		float angle2 = 0f;
		float angle3 = 0f;
		// Same hexagon geometry as Normal4CircleShoot, but each muzzle fires a CRYSTAL series of
		// 3. It ticks every 0.15 s on Normal against 0.1 s for the other thread, and both add 300
		// / 31 per tick, so their angles drift apart over time.
		for (int count = 0;;count++) {
			if (count % 2 == 0) {
				angle1 = angle;
			} else {
				angle1 = angle + 60;
			}
			angle2 = angle1 + 120f;
			angle3 = angle1 + 240f;
			Vector2 pos1 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle1*Mathf.Deg2Rad), radius * Mathf.Sin (angle1*Mathf.Deg2Rad));
			Vector2 pos2 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle2*Mathf.Deg2Rad), radius * Mathf.Sin (angle2*Mathf.Deg2Rad));
			Vector2 pos3 = this.getPosition () + new Vector2 (radius * Mathf.Cos (angle3*Mathf.Deg2Rad), radius * Mathf.Sin (angle3*Mathf.Deg2Rad));
			
			BulletFactory.CreateSeriesShot01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.PURPLE,
			                                  pos1, 3, 0.1f, Dif_Speed, angle1,
			                                  0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, null, false);
			BulletFactory.CreateSeriesShot01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.PURPLE,
			                                  pos2, 3, 0.1f, Dif_Speed, angle2,
			                                  0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, null, false);
			BulletFactory.CreateSeriesShot01 (BulletFactory.ShotAType.CRYSTAL, ShotAInfo.Color.PURPLE,
			                                  pos3, 3, 0.1f, Dif_Speed, angle3,
			                                  0f, 0f, null, ShotA.SDType.ABSOLUTE, true, false, null, false);
			angle += 300f / 31 ;
			yield return new WaitForSeconds (Dif_TimeSpan / 2 );
		}
	}
	#endregion
	
	
	#region SpaceSpear
	private void StartSpaceSpear () {
		StartCoroutine("SpaceSpear");
	}
	private void StopSpaceSpear () {
		StopAllMove();
		AttackEndExec();
		StopCoroutine("SpaceSpear");
		StopCoroutine("SpaceSpearMv");
	}
	
	/// <summary>
	/// The muzzle sits 0.5 below the boss. One cycle aims at (-5, -5), (5, -5) and (0, -5) with
	/// waits of 1.2, 1.2 and 2.5 s, then swaps the two sides: 9.8 s per cycle.
	/// </summary>
	private IEnumerator SpaceSpear () {
		Move ((Vector2)this.transform.position, new Vector2(0f, 3.5f), 1.5f, BaseEnemy.MovingOrder.moveType.OutSine, false);
		yield return new WaitForSeconds (1.5f);
		StartCoroutine("SpaceSpearMv");
		while (true) {
			SpaceSpearShoot(getPosition() + new Vector2(0f, -0.5f), new Vector2(-5f, -5f));
			yield return new WaitForSeconds (1.2f);
			SpaceSpearShoot(getPosition() + new Vector2(0f, -0.5f), new Vector2(5f, -5f));
			yield return new WaitForSeconds (1.2f);
			SpaceSpearShoot(getPosition() + new Vector2(0f, -0.5f), new Vector2(0f, -5f));
			yield return new WaitForSeconds (2.5f);
			SpaceSpearShoot(getPosition() + new Vector2(0f, -0.5f), new Vector2(5f, -5f));
			yield return new WaitForSeconds (1.2f);
			SpaceSpearShoot(getPosition() + new Vector2(0f, -0.5f), new Vector2(-5f, -5f));
			yield return new WaitForSeconds (1.2f);
			SpaceSpearShoot(getPosition() + new Vector2(0f, -0.5f), new Vector2(0f, -5f));
			yield return new WaitForSeconds (2.5f);
		}
	}
	/// <summary>
	/// Speed is fixed at 12 for AFspeed and SetShotData (12, -4.2 and 9.6), and the first shot data
	/// uses 7 instead of the 8 used elsewhere. Only Gunirs[3], the shaft piece 0.25 behind the
	/// muzzle, carries the top unique action.
	/// </summary>
	private void SpaceSpearShoot (Vector2 position, Vector2 targetPosition) {
		float speed = 12f;
		float angle = Tools.GetAngle (position, targetPosition);
		ShotA[] Gunirs = CreateGungnir (position, angle, speed);
		Remilia_SpaceSpear_U.top Unique = new Remilia_SpaceSpear_U.top();
		Gunirs[3].SetUniqueAction(Unique);
		foreach (ShotA Gunir_Data in Gunirs) {
			Gunir_Data.SetFirstShotData(-4f, angle, 7f, 0.0f,
			                            null, ShotA.SDType.ABSOLUTE, true, true, null);
			Gunir_Data.SetShotData(0.5f, speed, null, -speed * 0.35f, null, speed * 0.8f, ShotA.SDType.ABSOLUTE);
			Gunir_Data.FireShot(false);
		}
	}
	
	/// <summary>
	/// Same drift as the other phases: a 1 s delay, then a 2 s RandomMoveTo around (0, 3.5) every 2
	/// s, stopped by name in StopSpaceSpear.
	/// </summary>
	private IEnumerator SpaceSpearMv () {
		yield return new WaitForSeconds (1f);
		while (true) {
			RandomMoveTo (new Vector2 (0f, 3.5f), new Vector2 (1f, 0.5f), 2f,
			              BaseEnemy.MovingOrder.moveType.OutSine);
			yield return new WaitForSeconds (2f);
		}
	}
	#endregion

}
