/*
 * Moves stage 5's scenery and runs its boss sequence. Update slides a repeating road toward the
 * camera until it has wrapped 166 times. After that the tower comes in and the road slows, and the
 * first boss appears once the tower reaches z 0. TowerRiseStart and the other entry points make
 * the tower descend and spin in a loop, start the true-boss dialogue, spawn the two linked true
 * bosses, lift the clouds, shake the camera and clear the stage. Speeds and alphas come from
 * iTween tweens that call the update* and Update*Alpha methods by name, so those names must not
 * change.
 */
using UnityEngine;
using System.Collections;

public class Stage5 : BaseStageManager
{

    [SerializeField] GameObject MainCamera;
    [SerializeField] GameObject TowerWay;
    [SerializeField] GameObject TowersObject;
    [SerializeField] GameObject Sakuya;
    [SerializeField] GameObject TrueFran;
    [SerializeField] GameObject TrueRemi;
    [SerializeField] SpellBackEffectController SakuyaSBEC;
    [SerializeField] SpellBackEffectController SistersSBEC;

    Vector3 TowerWayFirstPosition;

    /// <summary>
    /// Set after the 166th wrap; from then on the road no longer wraps and slides away.
    /// </summary>
    bool WayRoopEnd;
    int repeatTime;

    float WaySpeed;

    [SerializeField] GameObject TowerLoop;
    [SerializeField] GameObject TowerBottom;
    Vector3 TowerFirstPosition;
    bool TowerST;
    bool TowerST2;
    bool TowerEN;
    float TowerRiseSpeed;
    float TowerRotSpeed;

    [SerializeField] ParticleSystem CloudSystem;
    [SerializeField] ParticleSystem UpCloudSystem;

    [SerializeField] Vector2 SkyCameraShakeStrength;
    [SerializeField] Vector2 SkyCameraShakeTime;

    /// <summary>
    /// Road movement runs from the first frame until the tower reaches z 0.
    /// </summary>
    private bool WayST = true;

    void SakuyaSpellStart()
    {
        // Called together with SakuyaSpellEnd, which lowers the same burn strength and hides
        // SakuyaSBEC over 0.2.
        ChangeBurnColorStrength(1, 1);
        SakuyaSBEC.Appear(1);
    }

    void SakuyaSpellEnd()
    {
        ChangeBurnColorStrength(.2f, 0);
        SakuyaSBEC.Disappear(.2f);
    }

    protected override IEnumerator MainThread()
    {
        yield return 1f;
        AudioManager.PlaySound("5-Way", true);
        yield return null;
    }

    protected override void Awake()
    {
        base.Awake();
        SlideCameraStrength = .3f;
    }

    protected override void Start()
    {
        base.Start();
        TowerWayFirstPosition = TowerWay.transform.localPosition;
        TowerFirstPosition = TowersObject.transform.position;
        // Road speed in units per second of GameMaster.dt, later eased down to 1 by
        // updateWaySpeed.
        WaySpeed = 24;
    }

    protected override void Update()
    {
        base.Update();

        if (WayST) Waymove();
        if (TowerST) TowerMove();
        if (TowerST2) TowerMove2();
    }

    void Waymove()
    {
        TowerWay.transform.localPosition += new Vector3(0, 0, -GameMaster.dt * WaySpeed);

        if (!WayRoopEnd)
        {
            if (TowerWay.transform.localPosition.z < -20f)
            {
                // Wraps back by 20 units and keeps the overshoot, so z -20.3 becomes -0.3 and the
                // road repeats without a visible jump.
                float zPos = TowerWay.transform.localPosition.z + 20f;
                Vector3 TowerWaySPosition = new Vector3(TowerWayFirstPosition.x, TowerWayFirstPosition.y, 0);
                TowerWay.transform.localPosition = TowerWaySPosition + Vector3.forward * zPos;
                repeatTime++;
            }
        }
        // Runs once, since WayRoopEnd is set first; the road keeps moving without wrapping while
        // its speed eases linearly from 24 to 1 over 6.4 s.
        if (!WayRoopEnd && repeatTime >= 166)
        {
            WayRoopEnd = true;
            TowersObject.SetActive(true);
            TowerBegin();
            iTween.ValueTo(gameObject, iTween.Hash("from", 24f, "to", 1f, "time", 6.4f, "onupdate", "updateWaySpeed", "easetype", iTween.EaseType.linear));
            iTween.RotateTo(MainCamera, iTween.Hash("x", 30, "time", 2.5f, "easetype", iTween.EaseType.easeInOutSine));
        }
    }

    void updateWaySpeed(float val)
    {
        WaySpeed = val;
    }

    void TowerMove()
    {

        // While the tower is still past z 0 it is pinned 68.2 units ahead of the road, so it
        // approaches at the road's speed.
        if (TowerWay)
        {
            if (TowersObject.transform.position.z > 0)
            {
                TowersObject.transform.position = new Vector3(0, TowersObject.transform.position.y, TowerWay.transform.position.z + 68.2f);
            }
        }

        // Runs once because TowerST is cleared here, so only one Sakuya instance is spawned; the
        // road is switched off and the tower snapped to its start x and y at z 0.
        if (TowersObject.transform.position.z <= 0)
        {
            TowerWay.SetActive(false);
            WayST = false;
            TowersObject.transform.position = new Vector3(TowerFirstPosition.x, TowerFirstPosition.y, 0);
            TowerST = false;
            GameObject SakuyaInstance = Instantiate(Sakuya, new Vector3(-8, 5, 0), Quaternion.identity) as GameObject;
            BaseBoss scrSakuya = SakuyaInstance.GetComponent<BaseBoss>();
            // Gives the boss a back-reference to this manager.
            scrSakuya.StageManager = this;
        }
    }

    /// <summary>
    /// Both speeds ease in from 0 to 36 over 4 s; the looping tower section appears after 1 s and
    /// the camera tilts to 45.
    /// </summary>
    public void TowerRiseStart()
    {
        TowerST2 = true;
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 36f, "time", 4f, "onupdate", "updateRiseSpeed", "easetype", iTween.EaseType.easeInSine));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 36f, "time", 4f, "onupdate", "updateRotSpeed", "easetype", iTween.EaseType.easeInSine));
        Invoke("EnableTowerLoops", 1f);
        iTween.RotateTo(MainCamera, iTween.Hash("x", 45, "time", 4.5f, "easetype", iTween.EaseType.easeInOutSine));
    }

    void TowerMove2()
    {
        // At full speed the tower drops 36 units and turns 18 degrees per second of GameMaster.dt,
        // since the spin uses half of TowerRotSpeed about the up axis.
        TowersObject.transform.position += new Vector3(0, -GameMaster.dt * TowerRiseSpeed, 0);
        TowersObject.transform.localRotation = Quaternion.AngleAxis(-GameMaster.dt * TowerRotSpeed * .5f, Vector3.up) * TowersObject.transform.localRotation;

        // Jumps 76.24 units back up once it passes -152.48, so -152.5 becomes -76.24; the bottom
        // piece stays hidden from the first jump on.
        if (TowersObject.transform.position.y <= -152.48f)
        {
            TowersObject.transform.position = new Vector3(TowersObject.transform.position.x, -76.24f, TowersObject.transform.position.z);
            TowerBottom.SetActive(false);
        }
    }

    void updateRiseSpeed(float val)
    {
        TowerRiseSpeed = val;
    }

    void updateRotSpeed(float val)
    {
        TowerRotSpeed = val;
    }

    void EnableTowerLoops()
    {
        TowerLoop.SetActive(true);
    }

    void TowerBegin()
    {
        TowerST = true;
    }

    void SakuyaFininsh()
    {
        AudioManager.StopSound("5-Boss", 2.5f);
        Invoke("InvSakuyaFininsh", 3f);
    }

    void InvSakuyaFininsh()
    {
        // The true-boss route runs on a game without continues, or always when the config flag
        // forces it; otherwise the stage clears 1.5 s later.
        if (!GameMaster.IsContinued || GameMaster.gameConfig.TrueBossInvariablyComeIn)
        {
            // Only the spin eases to 0 here; TowerRiseSpeed is untouched, so the descent and its
            // wrap keep running.
            iTween.ValueTo(gameObject, iTween.Hash("from", 36f, "to", 0f, "time", 3f, "onupdate", "updateRotSpeed", "easetype", iTween.EaseType.easeInSine));
            iTween.RotateTo(MainCamera, iTween.Hash("x", 28, "time", 3.5f, "easetype", iTween.EaseType.easeInOutSine));
            TalkSceneManager.StartTalkScene(TalkSceneManager.eTalkScene.STAGE5_TRUEBOSS, gameObject, false);
        }
        else
        {
            Invoke("ContinuedEnd", 1.5f);
        }

    }

    void ContinuedEnd()
    {
        STGManager.StageClear();
    }

    /// <summary>
    /// Handles the "EndTalk" message that BaseTalkScene.EndScene sends to its ReceiveObject.
    /// </summary>
    void EndTalk()
    {
        StartCoroutine(TrueBossThread());
    }

    /// <summary>
    /// After 1 s, spawns both true bosses, links each as the other's Sister, then starts the sky
    /// transition.
    /// </summary>
    IEnumerator TrueBossThread()
    {
        yield return new WaitForSeconds(1f);

        AudioManager.PlaySound("BreakDay", true);

        GameObject FranInstance = Instantiate(TrueFran, new Vector3(-3, -6.5f, 0), Quaternion.identity) as GameObject;
        TrueFrandle_Boss BBFran = FranInstance.GetComponent<TrueFrandle_Boss>();
        BBFran.StageManager = this;

        GameObject RemiInstance = Instantiate(TrueRemi, new Vector3(3, -6.5f, 0), Quaternion.identity) as GameObject;
        TrueRemilia_Boss BBRemi = RemiInstance.GetComponent<TrueRemilia_Boss>();
        BBRemi.StageManager = this;

        BBFran.Sister = BBRemi;
        BBRemi.Sister = BBFran;

        GotoSky();

        yield break;

    }

    void GotoSky()
    {
        StartCoroutine(GotoSkyThread());
    }

    IEnumerator GotoSkyThread()
    {
        // Clouds start fully transparent, fade in over 6 s and rise to local y 35 in 5 s, then
        // settle to y 18 over 10 s while the shake starts.
        CloudSystem.gameObject.SetActive(true);
        CloudSystem.startColor = new Color(1, 1, 1, 0);
        CloudSystem.Play();
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 6f, "onupdate", "UpdateCloudAlpha", "easetype", iTween.EaseType.easeInSine));
        iTween.MoveTo(CloudSystem.gameObject, iTween.Hash("y", 35f, "time", 5f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        yield return new WaitForSeconds(5f);
        iTween.MoveTo(CloudSystem.gameObject, iTween.Hash("y", 18f, "time", 10f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        // Started by name; the loop inside never ends on its own, so it runs until stopped by name
        // or this object is destroyed or deactivated.
        StartCoroutine("SkyCameraShakeThread");
        yield return new WaitForSeconds(10f);
        // Hides the tower loop once the clouds have finished settling.
        TowerLoop.SetActive(false);
        yield break;
    }

    void RiseSun()
    {
        StartCoroutine(RiseSunThread());
    }

    IEnumerator RiseSunThread()
    {
        // Snaps the camera tilt to 10 before tweening it to -12 over 10 s, while the lower clouds
        // fade out and sink to local y 1.788.
        MainCamera.transform.localRotation = Quaternion.Euler(new Vector3(10, 0, 0));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 5f, "onupdate", "UpdateCloudAlpha", "easetype", iTween.EaseType.easeInSine));
        iTween.MoveTo(CloudSystem.gameObject, iTween.Hash("y", 1.788f, "time", 5f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(MainCamera, iTween.Hash("x", -12, "time", 10f, "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(1f);
        // The upper clouds also start transparent and fade in over 4 s, one second after the
        // sunrise begins.
        UpCloudSystem.startColor = new Color(1, 1, 1, 0);
        UpCloudSystem.gameObject.SetActive(true);
        UpCloudSystem.Play();
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 4f, "onupdate", "UpdateUpCloudAlpha", "easetype", iTween.EaseType.easeInSine));
        yield return new WaitForSeconds(10f);
        yield break;
    }

    IEnumerator SkyCameraShakeThread()
    {
        float time = 0;
        while (true)
        {
            // Overwrites SlideMainCamera's local rotation every frame with one sine per axis; the
            // period is 2π / SkyCameraShakeTime, so strength x 2 with time x π swings ±2 degrees
            // on x every 2 s.
            SlideMainCamera.transform.localRotation = Quaternion.Euler(new Vector3(SkyCameraShakeStrength.x * Mathf.Sin(time * SkyCameraShakeTime.x), SkyCameraShakeStrength.y * Mathf.Sin(time * SkyCameraShakeTime.y), 0));
            time += GameMaster.dt;
            yield return null;
        }
    }

    void TrueBossFinish()
    {
        // Stops "BreakDay" and clears the stage 4 s later.
        AudioManager.StopSound("BreakDay", 1f);
        StartCoroutine(TrueBossFinishThread());

    }

    IEnumerator TrueBossFinishThread()
    {
        yield return new WaitForSeconds(4f);
        STGManager.StageClear();
    }

    void UpdateCloudAlpha(float val)
    {
        // startColor only affects particles emitted from now on, so the fade shows up as new
        // clouds are spawned.
        CloudSystem.startColor = new Color(1, 1, 1, val);
    }

    void UpdateUpCloudAlpha(float val)
    {
        UpCloudSystem.startColor = new Color(1, 1, 1, val);
    }

}
