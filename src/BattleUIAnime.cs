/*
 * Drives the battle animations as a phase machine. The public Start*Anime methods record motions,
 * spawn effect objects and set the phase. Update then polls the Animator that belongs to the
 * current phase every frame and advances once it is past 99% of its state. A normal turn runs:
 * player effect, a short waiting coroutine, the enemy turn requested from BattleManager, the enemy
 * effect, slip damage from TurnCleanUp, and finally BattleUI.OnEndAnime. Battle logic is only
 * advanced by the EnemyTurn and TurnCleanUp calls made here. attackEffect and attackEffectEnemy
 * hold the live effect instances and are destroyed before being replaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleUIAnime : MonoBehaviour
{
    // 演出用敵キャラオブジェクト
    [SerializeField] private GameObject enemy;
    // 攻撃エフェクトのプレハブ
    [SerializeField] private GameObject attackEffectPrefab;
    // 演出用敵キャラUI
    [SerializeField] private EnemyUI enemyUI;
    //演出用プレーヤーキャラUI
    [SerializeField] private PlayerUI playerUI;
    // （ロジック側の）BattleManager
    [SerializeField] private BattleManager battleManager;
    // 画面揺らし用
    [SerializeField] private CameraShake cameraShake;
    // ゲームオーバー用
    [SerializeField] private Animator[] uiFadeOut;
    /// <summary>
    /// In the gameover phase, Update waits for this animator to finish its "CameraDie" state and
    /// then shows gameOverResult.
    /// </summary>
    [SerializeField] private Animator cameraAnime;
    [SerializeField] private GameObject gameOverResult;

    // 攻撃エフェクトオブジェクト
    private GameObject attackEffect;
    // 敵も攻撃する場合のエフェクトオブジェクト
    private GameObject attackEffectEnemy;
    /// <summary>
    /// Looked up in Start; used for the cannot-act, dodge, block and resist popups.
    /// </summary>
    private DirectionEffectManager directionEffectManager;

    // アニメフェイズ
    private enum Phase
    {
        none,
        ally_attacking,  // プレイヤーの攻撃
        waiting,         // １ターン終わってから、敵が攻撃し始めるまで
        enemy_attacking, // 敵の攻撃
        enemy_dying,     // ロジック側の敵が死んだ場合
        gameover,        // プレイヤーは死んでしまう・・・
        item_anime,      // アイテムの場合（使った瞬間にロジック側で敵の体力が０になる為）
        /// <summary>
        /// Ends on whichever of the two effect objects exists, preferring the player's.
        /// </summary>
        slip_damage,     // スリップダメージ
    }
    // アニメフェイズ変数本体
    private Phase phase = Phase.none;

    // プレイヤーの攻撃モーション
    private Defs.BATTLE_MOTION playerAttackMotion = Defs.BATTLE_MOTION.none;
    // 敵の攻撃モーション
    private Defs.BATTLE_MOTION enemyAttackMotion = Defs.BATTLE_MOTION.none;

    // アイテムの場合はgameoverではなくそのままスコア画面に移行したい為
    private bool isItemAnime = false;


    /// <summary>
    /// Start must run before any Start*Anime call, because those calls use directionEffectManager.
    /// </summary>
    private void Start()
    {
        directionEffectManager = GameObject.Find(
            "Managers").GetComponent<DirectionEffectManager>();
    }

    // 与えられたキャラ（プレイヤー/ 敵）が攻撃するかどうか
    bool IsAttack(bool isPlayer)
    {
        // Reads the motion fields, so callers set playerAttackMotion or enemyAttackMotion first.
        // IsOnSelf below follows the same rule.
        if (isPlayer)
        {
            return Defs.ATTACK_MOTION.Contains(playerAttackMotion);
        }
        else
        {
            return Defs.ATTACK_MOTION.Contains(enemyAttackMotion);
        }
    }
    // 与えられたキャラ（プレイヤー/ 敵）のモーションが、自分自身にかかるかどうか
    bool IsOnSelf(bool isPlayer)
    {
        if (isPlayer)
        {
            return Defs.ON_SELF_MOTION.Contains(playerAttackMotion);
        }
        else
        {
            return Defs.ON_SELF_MOTION.Contains(enemyAttackMotion);
        }
    }
    /// <summary>
    /// The null check lets callers clear an effect slot that was never filled.
    /// </summary>
    private void DestroySafe(GameObject g)
    {
        if (g != null) Destroy(g);
    }

    /// <summary>
    /// バトル開始アニメ
    /// </summary>
    /// <param name="damageForesee">プレイヤーの行動結果</param>
    public void StartBattleAnime(DamageForeseeData damageForesee)
    {
        // Stored first so IsOnSelf and IsAttack below see this turn's motion.
        playerAttackMotion = damageForesee.GetMotion();
        phase = Phase.ally_attacking;

        // A player who cannot act gets only the popup above the player UI and goes straight to the
        // waiting delay. No effect is spawned, so the ally_attacking branch in Update never runs
        // this turn.
        if(damageForesee.GetAttackCondition()==DamageForeseeData.AttackCondition.CannotAct)
        {
            directionEffectManager.CreateUnmovableEffect(
                playerUI.transform.position + new Vector3(0, 30));
            isItemAnime = false;
            ToWaiting();
            return;
        }

        // A miss shows the dodge popup below the enemy. The block popup covers an attack with
        // positive strength that dealt 0 damage, e.g. strength 5 against high defence giving
        // damageAmount 0.
        bool isDodged = damageForesee.GetAttackCondition()==DamageForeseeData.AttackCondition.Missed;

        if (isDodged)
        {
            directionEffectManager.CreateDodgeEffect(
                enemy.transform.position + new Vector3(0, -30));
        }
        else if(damageForesee.attack!=null && damageForesee.attack.strength>0 
                && damageForesee.damageAmount==0)
        {
            directionEffectManager.CreateBlockEffect(
                enemy.transform.position + new Vector3(0, -30));
        }


        // 攻撃エフェクトを作成
        DestroySafe(attackEffect);
        // Self-targeted motions attach under the player UI and all others under the enemy. This
        // effect's Animator is what ends the ally_attacking phase.
        attackEffect = CreateAnimeObject(IsOnSelf(true) ?
                                        playerUI.transform : enemy.transform,
                                        playerAttackMotion);
        // Plays the dodge sound instead of the motion's sound when the attack missed.
        PlaySE(playerAttackMotion, isDodged);


        if (IsAttack(true))
        {
            // The enemy's hit reaction uses the same speed multiplier as the effect so the two
            // stay in step.
            enemy.GetComponent<Animator>().speed = 1.0f * GetAnimeSpeedMultipler();
            enemy.GetComponent<Animator>().SetTrigger("Damage");
        }

        // ダメージを受けるキャラのゲージ減少演出をリセット
        enemyUI.SetHPDecrease(0);
        playerUI.SetHPDecrease(0);
        // Keeps a later enemy_dying phase ending through EndBattleAnime rather than EndItemAnime.
        isItemAnime = false;
    }

    /// <summary>
    /// アイテム使用アニメ
    /// </summary>
    /// <param name="battleMotionPlayer">
    /// アイテム使用時のプレイヤーのモーション</param>
    /// <param name="isRegisted">
    /// 敵が効果を防いだかどうか</param>
    public void StartItemAnime(Defs.BATTLE_MOTION battleMotionPlayer, 
                                bool isRegisted)
    {
        playerAttackMotion = battleMotionPlayer;
        // Cleared so no enemy motion from an earlier turn remains during the item flow.
        enemyAttackMotion = Defs.BATTLE_MOTION.none;

        phase = Phase.item_anime;

        DestroySafe(attackEffect);
        attackEffect = CreateAnimeObject(IsOnSelf(true) ?
                                            playerUI.transform : enemy.transform,
                                            playerAttackMotion);
        PlaySE(playerAttackMotion, false);

        if (IsAttack(true))
        {
            enemy.GetComponent<Animator>().speed = 1.0f * GetAnimeSpeedMultipler();
            enemy.GetComponent<Animator>().SetTrigger("Damage");
        }

        // Resist popup below the enemy when the enemy blocked the item's effect.
        if(isRegisted)
        {
            directionEffectManager.CreateRegistEffect(enemy.transform.position + new Vector3(0, -30));
        }

        // ダメージを受けるキャラのゲージ減少演出をリセット
        enemyUI.SetHPDecrease(0);
        playerUI.SetHPDecrease(0);

        // If the item kills the enemy, this makes the enemy_dying phase finish with EndItemAnime.
        isItemAnime = true;
    }

    /// <summary>
    /// Logs the phase being interrupted, then switches to gameover regardless of what was playing.
    /// </summary>
    public void StartPlayerDeadAnime()
    {
        Debug.Log(phase);
        phase = Phase.gameover;
        SoundManager.PlaySE(ClipContainer.SE.defeat);
        SoundManager.PlayBGM(ClipContainer.BGM.lose);

        // Every animator in uiFadeOut gets the FadeOut trigger.
        for (int i = 0; i < uiFadeOut.Length; i++)
        {
            uiFadeOut[i].SetTrigger("FadeOut");
        }
        cameraAnime.SetTrigger("OnDead");
    }

    /// <summary>
    /// Each branch polls only the animator belonging to its phase. The none and waiting phases do
    /// nothing here.
    /// </summary>
    private void Update()
    {
        if (phase == Phase.ally_attacking)
        {
            // When the player effect has nearly finished its state, it is destroyed and the delay
            // before the enemy turn starts.
            if (CheckEnd(attackEffect.GetComponent<Animator>()))
            {
                // プレイヤーの反撃が終わったら、演出も終了させる
                Destroy(attackEffect);
                ToWaiting();
            }
        }
        else if (phase == Phase.waiting)
        {
            // 何もしない（Coroutineが終わってまだ敵の演出が始まってない待ち）
        }
        else if (phase == Phase.enemy_attacking)
        {
            // AttackEnd is sent only when ToEnemyTurn sent AttackBegin, which is when the motion
            // is an attack. After that the turn moves to ToNextTurn.
            if (CheckEnd(attackEffectEnemy.GetComponent<Animator>()))
            {
                if (IsAttack(false))
                {
                    enemy.GetComponent<Animator>().SetTrigger("AttackEnd");
                }
                Destroy(attackEffectEnemy);
                ToNextTurn();
            }
        }
        else if (phase == Phase.enemy_dying)
        {
            // The state-name check makes sure the Dead transition has actually been entered.
            // Without it, CheckEnd could read a previous state that had already finished.
            if (enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EnemyDead")
                && CheckEnd(enemy.GetComponent<Animator>()))
            {
                // Player death takes priority over the item flag.
                if (battleManager.IsPlayerDead())
                {
                    // なぜだかプレイヤーも死んでいるの場合はゲームオーバー
                    EndBattleAnime();
                }
                else if(isItemAnime)
                {
                    EndItemAnime();
                }
                else
                {
                    EndBattleAnime();
                }

            }
        }
        else if(phase == Phase.gameover)
        {
            // Waits until the camera's death state has played through before showing the result
            // panel.
            if(cameraAnime.GetCurrentAnimatorStateInfo(0).IsName("CameraDie")
                && CheckEnd(cameraAnime))
            {
                gameOverResult.SetActive(true);
            }
        }
        else if(phase==Phase.item_anime)
        {
            // After the item effect, a surviving enemy ends the item flow at once. A dead enemy
            // first plays the death animation.
            if (CheckEnd(attackEffect.GetComponent<Animator>()))
            {
                // アイテムによるエフェクトが終わったら、演出も終了させる
                Destroy(attackEffect);
                // その際に、敵を倒した場合は敵が死ぬアニメも再生する
                if(!battleManager.IsEnemyDead())
                {
                    EndItemAnime();
                }
                else
                {
                    ToEnemyDead();
                }
            }
        }
        else if(phase==Phase.slip_damage)
        {
            // プレイヤーか敵のどちらか残っているエフェクトで終了を判定する
            GameObject effect = attackEffect == null ? attackEffectEnemy : attackEffect;
            // Effect end is polled here, and OnSlipDamageEffectEnd checks it again before acting.
            if  (CheckEnd(effect.GetComponent<Animator>()))
            {
                OnSlipDamageEffectEnd();
            }
        }
    }

    // 指定されたアニメーターが終わったかどうか
    private bool CheckEnd(Animator animator)
    {
        // Reads layer 0 only. normalizedTime counts completed loops, so 0.995 counts as finished
        // and 0.98 does not.
        float progress = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        return progress > 0.99f;
    }

    /// <summary>
    /// Destroys both slip effects and then picks the ending. Player death goes to EndBattleAnime,
    /// enemy death to the death animation, and anything else also ends the battle animation.
    /// </summary>
    private void OnSlipDamageEffectEnd()
    {
        GameObject effect = attackEffect == null ? attackEffectEnemy : attackEffect;

        if(CheckEnd(effect.GetComponent<Animator>()))
        {
            if (attackEffect != null)
            {
                Destroy(attackEffect);
            }

            if (attackEffectEnemy != null)
            {
                Destroy(attackEffectEnemy);
            }

            if (battleManager.IsPlayerDead())
            {
                EndBattleAnime();
            }
            else if (battleManager.IsEnemyDead())
            {
                ToEnemyDead();
            }
            else
            {
                EndBattleAnime();
            }
        }
    }

    // アニメーション速度の割合を取得する
    public static float GetAnimeSpeedMultipler()
    {
        // Any nonzero value of the environment flag triples every effect and enemy animator speed.
        var enabled = 0 != GameEnvironment.GetValue(GameEnvironment.EnvID.enableBattleAnimeAccel);
        return enabled ? 3.0f : 1.0f;
    }

    // 待機時間を取得する
    public float GetWaitTime()
    {
        // Gives 0.3 s normally and 0.1 s with acceleration (0.3 / 3).
        return 0.3f / GetAnimeSpeedMultipler();
    }

    /// <summary>
    /// The waiting phase does nothing in Update; the coroutine alone moves the flow to the enemy
    /// turn.
    /// </summary>
    private void ToWaiting()
    {
        phase = Phase.waiting;
        StartCoroutine(Wait(GetWaitTime()));
    }

    // Coroutineで敵の攻撃を開始するまで指定の秒数を待つ
    private IEnumerator Wait(float duration)
    {
        // Adds up Time.deltaTime one frame at a time, so time scale applies. Once the time has
        // elapsed, the enemy turn starts from within the coroutine.
        float elapsed = 0f;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            yield return null;
        }
        ToEnemyTurn();
    }

    private void PlaySE(Defs.BATTLE_MOTION motion, bool dodged)
    {
        if(dodged)
        {
            SoundManager.PlaySE(ClipContainer.SE.dodge);
        }
        else
        {
            // Calls the SoundManager overload that takes a battle motion.
            SoundManager.PlaySE(motion);
        }

    }

    /// <summary>
    /// The effect is created as a child of target so it follows that character. The AnimeType
    /// integer selects the clip, and speed applies the acceleration multiplier.
    /// </summary>
    private GameObject CreateAnimeObject(Transform target, Defs.BATTLE_MOTION motion)
    {
        GameObject obj = Instantiate(attackEffectPrefab, target);
        obj.GetComponent<Animator>().SetInteger("AnimeType", (int)motion);
        obj.GetComponent<Animator>().speed = 1.0f * GetAnimeSpeedMultipler();

        return obj;
    }

    // ターンを敵に移す
    private void ToEnemyTurn()
    {
        // EnemyTurn is requested only while the enemy is alive. An enemy that died from the
        // player's attack goes to its death animation instead.
        if (!battleManager.IsEnemyDead())
        {
            DamageForeseeData damageData = battleManager.EnemyTurn();
            enemyAttackMotion = damageData.GetMotion();

            // An enemy that cannot act shows its popup below itself and skips straight to slip
            // damage, so there is no enemy_attacking phase.
            if(damageData.GetAttackCondition()==DamageForeseeData.AttackCondition.CannotAct)
            {
                directionEffectManager.CreateUnmovableEffect(
                    enemy.transform.position + new Vector3(0, -30));
                ToNextTurn();
                return;
            }

            // Same dodge and block rules as the player's attack, but the popups appear above the
            // player UI.
            bool isDodged = damageData.GetAttackCondition()==DamageForeseeData.AttackCondition.Missed;

            if (isDodged)
            {
                directionEffectManager.CreateDodgeEffect(
                    playerUI.transform.position + new Vector3(0, 30));
            }
            else if (damageData.attack != null && damageData.attack.strength > 0
                    && damageData.damageAmount == 0)
            {
                directionEffectManager.CreateBlockEffect(
                    playerUI.transform.position + new Vector3(0, 30));
            }

            // A none motion has no effect to wait for, so the turn moves on immediately.
            if (enemyAttackMotion == Defs.BATTLE_MOTION.none)
            {
                ToNextTurn();
                return;
            }

            DestroySafe(attackEffectEnemy);
            attackEffectEnemy = CreateAnimeObject(IsOnSelf(false) ? 
                                                   enemy.transform : playerUI.transform, 
                                                   enemyAttackMotion);
            PlaySE(enemyAttackMotion, isDodged);

            // Set only after attackEffectEnemy exists, because the enemy_attacking branch reads
            // its Animator.
            phase = Phase.enemy_attacking;

            if (IsAttack(false))
            {
                // Camera shake only runs when acceleration is off, i.e. the flag equals 0.
                if(GameEnvironment.GetValue(GameEnvironment.EnvID.enableBattleAnimeAccel)==0)
                {
                    cameraShake.Shake(0.2f, 0.1f);
                }
                enemy.GetComponent<Animator>().speed = 1.0f * GetAnimeSpeedMultipler();
                enemy.GetComponent<Animator>().SetTrigger("AttackBegin");
            }
        }
        else
        {
            // まだプレイヤーのターンだけど、敵はもう死んでいる場合
            ToEnemyDead();
        }
    }

    // 敵が死ぬ演出
    private void ToEnemyDead()
    {
        // The enemy_dying phase waits for the EnemyDead state that this trigger leads to.
        enemy.GetComponent<Animator>().speed = 1.0f * GetAnimeSpeedMultipler();
        enemy.GetComponent<Animator>().SetTrigger("Dead");

        phase = Phase.enemy_dying;

        // Uses the same defeat sound as StartPlayerDeadAnime.
        SoundManager.PlaySE(ClipContainer.SE.defeat);
    }


    // 次のターンに移る
    private void ToNextTurn()
    {
        // A dead player skips slip damage and TurnCleanUp entirely.
        if (battleManager.IsPlayerDead())
        {
            // プレイヤーが死んでおり、次のターンにも移れない場合
            EndBattleAnime();
        }
        else
        {
            // スリップダメージ演出を開始する
            ToSlipDamage();
        }
    }

    // スリップダメージ
    private void ToSlipDamage()
    {
        // TurnCleanUp fills both values through ref; they start at 0, so a character untouched by
        // it counts as taking no damage.
        int playerSlipDamage = 0;
        int enemySlipDamage = 0;
        battleManager.TurnCleanUp(ref playerSlipDamage, ref enemySlipDamage);
        // If neither side took slip damage, the turn ends without a slip_damage phase.
        if(playerSlipDamage == 0 && enemySlipDamage == 0)
        {
            // ダメージを受けたキャラがいなかったらそのまま終了する
            EndBattleAnime();
            return;
        }

        phase = Phase.slip_damage;

        // Unity treats destroyed objects as null, so by the time Update runs, its null test only
        // picks effects created below.
        DestroySafe(attackEffect);
        DestroySafe(attackEffectEnemy);

        // 被弾したキャラごとにダメージ演出を実行する
        if(playerSlipDamage > 0)
        {
            // The player's effect goes under the player UI and the enemy's under the enemy; either
            // one or both can exist.
            attackEffect = CreateAnimeObject(playerUI.transform, Defs.BATTLE_MOTION.poison_buff);
        }
        if(enemySlipDamage > 0)
        {
            attackEffectEnemy = CreateAnimeObject(enemy.transform, Defs.BATTLE_MOTION.poison_buff);
        }

        // ポイズンエフェクトのSEを再生する
        PlaySE(Defs.BATTLE_MOTION.poison_buff, false);
    }

    // 戦闘終了演出
    private void EndBattleAnime()
    {
        // Setting phase to none stops Update polling. BattleUI must sit on the same GameObject.
        phase = Phase.none;
        // 戦闘終了時の演出を呼び出す
        gameObject.GetComponent<BattleUI>().OnEndAnime();
    }

    // アイテム終了演出
    private void EndItemAnime()
    {
        // Same as EndBattleAnime but reports the item flow's end to BattleUI.
        phase = Phase.none;
        // アイテム使用終了時の演出を呼び出す
        gameObject.GetComponent<BattleUI>().OnEndItemAnime();
    }
}
