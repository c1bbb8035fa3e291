/*
 * Drives one player's slime from the key set chosen by SlimeBelong. Update runs the stun
 * countdown, tentacle firing and the level-up menu, and FixedUpdate runs the delayed drop
 * absorption, digestion, aim sweep, movement and tentacle regrowth. Food flows from DigestionTank
 * into LevelupTank through Digestion, which also adds to Score. When LevelupTank fills,
 * LevelUpCheck raises Level, resizes both tanks and opens a three-option menu that Leveluping
 * moves through and settles. Tentacles report back through SlimeisDrag and GetWaterdrop,
 * SlimeBeHit stuns the slime and drains food, and nothing runs while backstage.GamePause is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SlimeControl : MonoBehaviour
{
    // 史莱姆的所属
    public int SlimeBelong;

    // 是否是升级状态（方便调用）
    public bool isLevelUping;

    // 是否是附着在水滴上（方便调用）
    public bool isShooting;

    // 是否是被攻击状态（方便调用）
    public bool ishitted;

    // 冰冻计数器
    public float hittedTimer;

    // 触手的个数，大于0的时候就是飞行状态
    public int isShootingNum;


    // 下面是各种属性参数
    // ============ 六件套 ============

    // 等级
    public int Level;

    // 数量
    public int QuantityLevel;

    // 速度
    // 速度等级
    public int SpeedLevel;



    // 技能们
    public bool[] KnownSkills;

    // 说白了就是已授技能的数量
    private int KnownSkillCount;

    // 缺失触手的个数
    public int LossTentacleNum;

    // 缺失触手的计数器
    public float TentacleFixTimer;




    // 消化槽
    public float DigestionTank;
    // 消化槽上限
    public float DigestionTankMax;

    // 升级槽
    public float LevelupTank;
    // 升级槽上限
    public float LevelupTankMax;


    // 等待小水滴扣血的计数器
    bool Wait_Absorb;
    // 倒计时的计数变量
    float Waiter_Absorb;
    // 临时的要扣血的量
    float Temp_V;

    // 触手自动选择方位
    // 自动计算
    public float CollmationAngle;
    // 自动碰撞选择方向
    public int CollmationDirection;

    // 方向箭头
    public GameObject AttackArrow;

    // 基础触手的生成物
    public GameObject prefabTentacle;

    // UI：消化槽
    public Image DigestionTankImage;

    // UI：升级槽
    public Image LevelupTankImage;

    // 升级的选择，{1、2、3}
    private int ChosenLevlPoint;

    // 存储升级时弹出的第三个建议系能力
    private int LevelPoint3ID;

    
    // 动画器
    public Animator anim;


    // 分数
    public float Score;

    // 分数UI
    public Text ScoreText;

    // 皇冠
    public GameObject Crown;

    // 提示升级UI
    public GameObject Levll;

    // 后台，目的在于监控与升级选择
    public BackStage backstage;

    // 特殊技能
    public UniqueSkill uniqueskill;

    // 音效
    public MusicPlayer music;

    // 升级粒子
    public GameObject Leup;


    /// <summary>
    /// Setup runs in Awake, so the counters, skill flags and tank limits exist before any
    /// tentacle's Start reads CollmationAngle, KnownSkills or GetSpeedByLevel.
    /// </summary>
    private void Awake() {
        SlimeInit();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Key-press checks for shooting and the menu live here rather than in FixedUpdate because
        // GetKeyDown is true for one rendered frame only and could fall between physics steps. The
        // pause also freezes the stun timer.
        if(!backstage.GamePause){
            // 被击中后的眩晕计时
            if(hittedTimer > 0f){
                hittedTimer -= Time.deltaTime;
                // The stun ends on the first frame the timer reaches or passes zero. SlimeBeHit
                // resets the timer to the full value, so a second hit restarts the stun rather
                // than adding to it.
                if(hittedTimer <= 0f){
                    ishitted = false;
                }
            }

            // 眩晕动画激活
            anim.SetBool("dizzy", ishitted);

            // 射击
            SlimeShooting();
            // 升级检查
            Leveluping();
        }
    }

    // 物理线程，用于运算玩家操控
    private void FixedUpdate()
    {
        // Continuous work (countdowns, tank flow, aim sweep, held-key movement, regrowth) is
        // stepped here, where Time.deltaTime is the fixed physics step.
        if(!backstage.GamePause){
            // 倒计时
            WaitForWaiter();

            // 消化自动计算
            Digestion();

            // 触手生成自动方向计算
            SlimeAutoCollmation();

            // 按键控制，不过按键设计什么的，按理来说同时给两个也没事
            SlimeControlByKey();

            // 触手损失恢复
            SlimeAutoFix();

            // 槽位档位填满
            DigestionTankImage.fillAmount = DigestionTank / DigestionTankMax;
            // The bars are redrawn every step, not only inside Digestion, so changes from
            // absorption, hits or photosynthesis show even while Digestion skips an empty tank.
            LevelupTankImage.fillAmount = LevelupTank / LevelupTankMax;

            // 分数加载
            ScoreText.text = ((int)Score).ToString();
        }
    }


    //////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 自定义函数

    



    // 史莱姆初始化，对若干变量进行初始化
    private void SlimeInit(){
        // Fetched first because the movement and stun code set parameters on it every step.
        anim = GetComponent<Animator>();

        isLevelUping = false;

        isShooting = false;

        ishitted = false;

        hittedTimer = 0;

        isShootingNum = 0;

        Level = 1;

        QuantityLevel = 1;

        SpeedLevel = 1;

        // One flag per skill, indexed by the GeneralData.Skill_* constants; KnownSkillCount counts
        // the flags that are set.
        KnownSkills = new bool[GeneralData.KnownSkillsAmount];
        KnownSkillCount = 0;

        LossTentacleNum = 0;

        TentacleFixTimer = 0f;

        Wait_Absorb = false;

        Waiter_Absorb = 0f;

        Temp_V = 0f;

        DigestionTank = 0f;

        // Tank limits come straight from the per-level tables, so Level 1 reads index 1 of each
        // table.
        DigestionTankMax = GetDigestionTankMaxByLevel(Level);

        LevelupTank = 0f;

        LevelupTankMax = GetLevelupTankMaxByLevel(Level);

        CollmationAngle = 0f;

        CollmationDirection = GeneralData.SlimeCollmationDirectionUp;

        DigestionTankImage.fillAmount = 0f;

        LevelupTankImage.fillAmount = 0f;

        ChosenLevlPoint = 1;
        // LevelPoint[0] is the menu cursor and LevelPoint[1] to [3] are the three option icons.
        // The cursor stays hidden until a level-up opens the menu.
        LevelPoint[0].SetActive(false);
        // -1 marks that no skill has been offered. Option 3 can only be confirmed while the menu
        // is open, and LevelUpCheck always sets a real index before opening it.
        LevelPoint3ID = -1;

        Score = 0f;
        ScoreText.text = "0";

        Crown.SetActive(false);
        Levll.SetActive(false);
    }

    // 史莱姆按键控制
    private void SlimeControlByKey(){
        // Movement is blocked while the menu is open, because the same up and down keys move the
        // menu cursor, and while the slime is stunned.
        if(!isLevelUping && !ishitted){
            SlimeMove();
        }
    }

    // 等待水滴扣血
    private void WaitForWaiter(){
        if(Wait_Absorb == true){
            // This counts down the delay started by GetWaterdrop. Once it drops below zero, the
            // whole pending Temp_V is added at once and capped at DigestionTankMax, so any surplus
            // is lost: a tank at 8 of 10 with Temp_V 5 ends at 10, and the other 3 are discarded.
            if((Waiter_Absorb -= Time.deltaTime) < 0){
                Wait_Absorb = false;
                music.PlayAudio(GeneralData.Audio_Absorb);

                DigestionTank += Temp_V;
                // Cleared so the next caught drop starts a fresh sum.
                Temp_V = 0f;
                if(DigestionTank > DigestionTankMax){
                    DigestionTank = DigestionTankMax;
                }
            }
        }
    }

    // 升级检查
    private void Leveluping(){
        // This runs only while the menu is open. Up moves the cursor toward option 1 and Down
        // toward option 3, and the cursor wraps at both ends.
        if(isLevelUping == true){
            if(SlimeBelong == GeneralData.BlueSlimeBelong){
                if(Input.GetKeyDown(GeneralData.KeyCode_BlueSlimeMoveUp)){
                    ChosenLevlPoint -= 1;
                    // When KnownSkillCount reaches 4 the skill option is greyed out, so the cursor
                    // wraps over 1..2 instead of 1..3; for example Up from 1 goes to 2, not 3.
                    if(KnownSkillCount < GeneralData.KnownSkillsAmount){
                        if(ChosenLevlPoint < 1){
                            ChosenLevlPoint = 3;
                        }
                    }
                    else{
                        if(ChosenLevlPoint < 1){
                            ChosenLevlPoint = 2;
                        }
                    }
                } else if(Input.GetKeyDown(GeneralData.KeyCode_BlueSlimeMoveDown)){
                    ChosenLevlPoint += 1;
                    if(KnownSkillCount < GeneralData.KnownSkillsAmount){
                        if(ChosenLevlPoint > 3){
                            ChosenLevlPoint = 1;
                        }
                    }
                    else{
                        if(ChosenLevlPoint > 2){
                            ChosenLevlPoint = 1;
                        }
                    }
                }
            }else if(SlimeBelong == GeneralData.GreenSlimeBelong){
                if(Input.GetKeyDown(GeneralData.KeyCode_GreenSlimeMoveUp)){
                    ChosenLevlPoint -= 1;
                    if(KnownSkillCount < GeneralData.KnownSkillsAmount){
                        if(ChosenLevlPoint < 1){
                            ChosenLevlPoint = 3;
                        }
                    }
                    else{
                        if(ChosenLevlPoint < 1){
                            ChosenLevlPoint = 2;
                        }
                    }
                } else if(Input.GetKeyDown(GeneralData.KeyCode_GreenSlimeMoveDown)){
                    ChosenLevlPoint += 1;
                    if(KnownSkillCount < GeneralData.KnownSkillsAmount){
                        if(ChosenLevlPoint > 3){
                            ChosenLevlPoint = 1;
                        }
                    }
                    else{
                        if(ChosenLevlPoint > 2){
                            ChosenLevlPoint = 1;
                        }
                    }
                }
            }

            // The cursor height is LevelUI_Y indexed by the option minus one, so option 1 reads
            // entry 0. It is set every frame the menu is open, even when no key is pressed.
            Vector3 temp = LevelPoint[0].transform.localPosition;
            temp.y = GeneralData.LevelUI_Y[ChosenLevlPoint - 1];
            LevelPoint[0].transform.localPosition = temp;


            if(SlimeBelong == GeneralData.BlueSlimeBelong){
                // Confirming applies the option. Option 1 adds a tentacle slot through
                // QuantityLevel. Option 2 raises SpeedLevel, which affects only tentacles fired
                // afterwards because each tentacle reads it in its Start. Option 3 learns the
                // skill held in LevelPoint3ID.
                if(Input.GetKeyDown(GeneralData.KeyCode_BlueSlimeLevel)){
                    // 根据选择，完成升级结算
                    if(ChosenLevlPoint == 1){
                        QuantityLevel += 1;
                    }else if(ChosenLevlPoint == 2){
                        SpeedLevel += 1;
                    }else if(ChosenLevlPoint == 3){
                        // LevelPoint3ID was chosen in LevelUpCheck; if a known skill was picked
                        // there, this sets a flag that is already true but still raises
                        // KnownSkillCount.
                        KnownSkills[LevelPoint3ID] = true;
                        KnownSkillCount += 1;
                    }

                    // 图标切换为为上档次
                    for(int i=0; i<3; i+=1){
                        // All three option icons switch to the even IconImage entries. When the
                        // menu opens, LevelUpCheck puts the odd entries on the first two options.
                        LevelPoint[i + 1].GetComponent<Image>().sprite = backstage.IconImage[2 * i];
                    }

                    // 音效描述
                    music.PlayAudio(GeneralData.Audio_Ding);

                    // 粒子和效果
                    var t = Instantiate(Leup, transform.position + new Vector3(0.7f, 0, 0), Quaternion.identity, transform);
                    t.transform.localScale = new Vector3(1, 1, 1);

                    // 界面关闭
                    isLevelUping = false;
                    // Clearing isLevelUping hands the up and down keys back to movement and lets
                    // the slime shoot again.
                    Levll.SetActive(false);
                    LevelPoint[0].SetActive(false);
                }
            }else if(SlimeBelong == GeneralData.GreenSlimeBelong){
                if(Input.GetKeyDown(GeneralData.KeyCode_GreenSlimeLevel)){
                    // 根据选择，完成升级结算
                    if(ChosenLevlPoint == 1){
                        QuantityLevel += 1;
                    }else if(ChosenLevlPoint == 2){
                        SpeedLevel += 1;
                    }else if(ChosenLevlPoint == 3){
                        KnownSkills[LevelPoint3ID] = true;
                        KnownSkillCount += 1;
                    }

                    // 图标
                    for(int i=0; i<3; i+=1){
                        LevelPoint[i + 1].GetComponent<Image>().sprite = backstage.IconImage[2 * i];
                    }

                    // 音效描述
                    music.PlayAudio(GeneralData.Audio_Ding);

                    // 粒子和效果
                    var t = Instantiate(Leup, transform.position - new Vector3(0.7f, 0, 0), Quaternion.identity, transform);
                    // This mirrors the blue branch: the particle spawns 0.7 to the left instead of
                    // the right, with a y scale of -1 instead of 1.
                    t.transform.localScale = new Vector3(1, -1, 1);

                    // 界面关闭
                    isLevelUping = false;
                    Levll.SetActive(false);
                    LevelPoint[0].SetActive(false);
                }
            }
        }
    }

    // 史莱姆的移动（方向控制）
    private void SlimeMove(){
        // Held keys move the slime at the fixed SlimeMoveSpeed. The bound is checked before the
        // step, so the slime can end up to one step past SlimeMoveHeightMax or SlimeMoveHeightMin.
        // If both keys are held, Up takes precedence.
        if(SlimeBelong == GeneralData.BlueSlimeBelong){
            // 所属为蓝色
            if(Input.GetKey(GeneralData.KeyCode_BlueSlimeMoveUp)){
                // 向上的移动键
                if(transform.position.y < GeneralData.SlimeMoveHeightMax){
                    transform.position = transform.position + Vector3.up * GeneralData.SlimeMoveSpeed * Time.deltaTime;
                }
                // The animator's "moving" value becomes 1, -1 or 0, and the move sound is switched
                // on or off. Blue uses AudioMove1 and green uses AudioMove2.
                anim.SetInteger("moving", 1);
                music.AudioMove1(true);
            } else if(Input.GetKey(GeneralData.KeyCode_BlueSlimeMoveDown)){
                // 向下的移动键
                if(transform.position.y > GeneralData.SlimeMoveHeightMin){
                    transform.position = transform.position + Vector3.down * GeneralData.SlimeMoveSpeed * Time.deltaTime;
                }
                anim.SetInteger("moving", -1);
                music.AudioMove1(true);
            } else{
                music.AudioMove1(false);
                anim.SetInteger("moving", 0);
            }
        } else if(SlimeBelong == GeneralData.GreenSlimeBelong){
            // 所属为绿色
            if(Input.GetKey(GeneralData.KeyCode_GreenSlimeMoveUp)){
                // 向上的移动键
                if(transform.position.y < GeneralData.SlimeMoveHeightMax){
                    transform.position = transform.position + Vector3.up * GeneralData.SlimeMoveSpeed * Time.deltaTime;
                }
                anim.SetInteger("moving", 1);
                music.AudioMove2(true);
            } else if(Input.GetKey(GeneralData.KeyCode_GreenSlimeMoveDown)){
                // 向下的移动键
                if(transform.position.y > GeneralData.SlimeMoveHeightMin){
                    transform.position = transform.position + Vector3.down * GeneralData.SlimeMoveSpeed * Time.deltaTime;
                }
                anim.SetInteger("moving", -1);
                music.AudioMove2(true);
            } else{
                music.AudioMove2(false);
                anim.SetInteger("moving", 0);
            }
        }
    }

    // 射击控制
    public void SlimeShooting(){
        // A tentacle fires only while tentacles out plus lost tentacles stay below QuantityLevel.
        // With QuantityLevel 2, one tentacle out and none lost allows one more shot, but one out
        // and one lost allows none.
        if(!isLevelUping && !ishitted){
            if(SlimeBelong == GeneralData.BlueSlimeBelong){
                if(Input.GetKeyDown(GeneralData.KeyCode_BlueSlimeCheck) && isShootingNum + LossTentacleNum < QuantityLevel){
                    music.PlayAudio(GeneralData.Audio_Shooting);
                    anim.SetTrigger("shoot");
                    // The tentacle is parented to the slime so that TentacleManager.Start can find
                    // this SlimeControl through transform.parent.
                    Instantiate(prefabTentacle, transform.position, Quaternion.identity).transform.parent = transform;
                    // The count is raised immediately, so the limit check above already includes
                    // this tentacle on the next press.
                    SlimeisDrag(true);
                }
            } else{
                // Any SlimeBelong other than blue uses the green keys here.
                if(Input.GetKeyDown(GeneralData.KeyCode_GreenSlimeCheck) && isShootingNum + LossTentacleNum < QuantityLevel){
                    music.PlayAudio(GeneralData.Audio_Shooting);
                    anim.SetTrigger("shoot");
                    Instantiate(prefabTentacle, transform.position, Quaternion.identity).transform.parent = transform;
                    SlimeisDrag(true);
                }
            }
        }
    }

    // 触手伸出（true）或收回（false）时的计数
    // 有触手在外时处于射击状态
    public void SlimeisDrag(bool extend){
        // isShooting turns on when the count goes from 0 to 1 and off when it goes from 1 back to
        // 0. Decrements come from a tentacle shrinking to zero and from SlimeBeHit.
        if(extend == true){
            if((isShootingNum++) == 0){
                isShooting = true;
            }
        }else{
            if((--isShootingNum) == 0){
                isShooting = false;
            }
        }
    }

    // 史莱姆瞄准方向自动转换
    public void SlimeAutoCollmation(){
        // The aim angle sweeps back and forth between SlimeCollmationAngleMin and
        // SlimeCollmationAngleMax. The direction flips only after the angle has passed a bound, so
        // the angle can overshoot by one step. TentacleManager also negates CollmationDirection
        // each time a tentacle spawns.
        if(CollmationAngle > GeneralData.SlimeCollmationAngleMax && CollmationDirection == GeneralData.SlimeCollmationDirectionUp){
            // 方向：向上：过界
            CollmationDirection = GeneralData.SlimeCollmationDirectionDown;
        }
        if(CollmationAngle < GeneralData.SlimeCollmationAngleMin && CollmationDirection == GeneralData.SlimeCollmationDirectionDown){
            CollmationDirection = GeneralData.SlimeCollmationDirectionUp;
        }

        CollmationAngle += Time.deltaTime * CollmationDirection * GeneralData.SlimeCollmationAngleSpeed;
        
        // The arrow shows the raw angle. Green tentacles mirror it as 180 minus the angle in their
        // own Start.
        AttackArrow.transform.eulerAngles = new Vector3(0, 0, CollmationAngle);
    }

    // 触手缺失修复
    private void SlimeAutoFix(){
        // One lost tentacle regrows every FixNeedTime, and leftover time carries over. With
        // FixNeedTime 3 and two losses, the slots return at 3 and 6 seconds.
        if(LossTentacleNum > 0){
            TentacleFixTimer += Time.deltaTime;
            if(TentacleFixTimer >= GeneralData.FixNeedTime){
                TentacleFixTimer -= GeneralData.FixNeedTime;
                LossTentacleNum -= 1;
            }
        }
    }

    // 触手带回的小水滴，延时后吸收
    public void GetWaterdrop(WaterdropControl waterdrop){
        // A tentacle calls this when it finishes retracting with a drop still on its tip.
        anim.SetTrigger("drink");

        Wait_Absorb = true;
        // A second drop caught within 0.3 s adds to Temp_V and restarts the delay.
        Waiter_Absorb = 0.3f;
        Temp_V += waterdrop.Volume;
    }

    // 自动消化计算
    public void Digestion(){
        // Each step moves k from DigestionTank to LevelupTank, and the rate rises with fill. Below
        // a third of the max, k is tank·DigestionCoefficient·dt/3; below two thirds it is
        // tank·coefficient·dt; above that it is tank·coefficient·dt·6. Each case adds 0.2·dt. With
        // max 30, coefficient 0.1 and dt 0.02, a tank of 5 gives about 0.0073, while a tank of 25
        // gives 0.304.
        if(DigestionTank > 0f){
            // 计算
            float k = 0f;

            if(DigestionTank < DigestionTankMax / 3f){
                k = DigestionTank * GeneralData.DigestionCoefficient * Time.deltaTime / 3f + 0.2f * Time.deltaTime;
            }else if(DigestionTank < (DigestionTankMax / 3f) * 2f){
                k = DigestionTank * GeneralData.DigestionCoefficient * Time.deltaTime + 0.2f * Time.deltaTime;
            }else{
                k = DigestionTank * GeneralData.DigestionCoefficient * Time.deltaTime * 6f + 0.2f * Time.deltaTime;
            }

            // 适时的调整
            if(k > GeneralData.MaxDigestionCoefficient){
                k = GeneralData.MaxDigestionCoefficient;
            }
            if(k > DigestionTank){
                // 非常必要的调整
                k = DigestionTank;
            }

            // 修改
            DigestionTank -= k;
            // LevelupTank has no cap here. Any amount past LevelupTankMax is dropped when
            // LevelUpCheck zeroes the tank.
            LevelupTank += k;

            DigestionTankImage.fillAmount = DigestionTank / DigestionTankMax;
            LevelupTankImage.fillAmount = LevelupTank / LevelupTankMax;

            // 分数加成
            Score += k * GeneralData.GetScoreCoefficient;
            // Score grows in proportion to the food digested, so score and level progress come
            // from the same flow.
            ScoreText.text = ((int)Score).ToString();

            // 升级检查
            LevelUpCheck();
        }
    }

    // 升级检查
    public void LevelUpCheck(){
        // At most one level is gained per call. Once Level reaches MaxLevel the check fails and
        // the menu no longer opens. DigestionTank keeps its contents while its limit changes, and
        // the bars are redrawn against the new limits.
        if(LevelupTank >= LevelupTankMax && Level < GeneralData.MaxLevel){
            // 发音
            music.PlayAudio(GeneralData.Audio_Levelup);

            // 满了，升级
            Level += 1;

            // 补充
            DigestionTankMax = GetDigestionTankMaxByLevel(Level);
            LevelupTank = 0f;
            LevelupTankMax = GetLevelupTankMaxByLevel(Level);

            DigestionTankImage.fillAmount = DigestionTank / DigestionTankMax;
            LevelupTankImage.fillAmount = LevelupTank / LevelupTankMax;

            // 建议系升级
            do{
                // This draws skill indices until it finds one that is not yet known. Once every
                // skill is known, the loop ends after a single draw and keeps whatever index came
                // up; the option-3 icon is then replaced by Levelup_DisSkill.
                LevelPoint3ID = Random.Range(0, GeneralData.KnownSkillsAmount);
            } while(KnownSkills[LevelPoint3ID] && KnownSkillCount < GeneralData.KnownSkillsAmount);

            // 升级指针之类的，懒得赘述
            LevelPoint[0].SetActive(true);

            // Each menu opens with the cursor on option 1.
            ChosenLevlPoint = 1;
            Vector3 temp = LevelPoint[0].transform.localPosition;
            temp.y = GeneralData.LevelUI_Y[ChosenLevlPoint - 1];
            LevelPoint[0].transform.localPosition = temp;

            for(int i=0; i<2; i+=1){
                // IconImage entries 1 and 3 go on options 1 and 2 while the menu is open.
                LevelPoint[i + 1].GetComponent<Image>().sprite = backstage.IconImage[2 * i + 1];
            }
            
            if(KnownSkillCount >= GeneralData.KnownSkillsAmount){
                LevelPoint[3].GetComponent<Image>().sprite = backstage.IconImage[GeneralData.Levelup_DisSkill];
            }else{
                // The offered skill's icon is found at Levelup_Ray plus the skill index.
                LevelPoint[3].GetComponent<Image>().sprite = backstage.IconImage[GeneralData.Levelup_Ray + LevelPoint3ID];
            }
            
            // 激活提示
            Levll.SetActive(true);

            // 激活
            isLevelUping = true;
        }
    }

    // 选择消化槽优先继承
    public float GetDigestionTankMaxByLevel(int Level){
        // Level indexes the table directly and can reach MaxLevel, so the table needs entries up
        // to index MaxLevel.
        return GeneralData.DigestionTankMaxByLevel[Level];
    }

    // 选择升级槽上限继承
    public float GetLevelupTankMaxByLevel(int Level){
        return GeneralData.LevelupTankMaxByLevel[Level];
    }

    // 速度属性获取
    public float GetSpeedByLevel(){
        // Each tentacle reads this once in its Start.
        return GeneralData.SpeedByLevel[SpeedLevel];
    }

    // 被攻击，各种后续与统计
    public float SlimeBeHit(){
        // Stuns the slime for SlimeFrozentime, removes one outgoing tentacle from the count and
        // marks one slot as lost until SlimeAutoFix regrows it. It then drains a share of
        // DigestionTankMax: SeparationLossCoefficient with the Separation skill, LossCoefficient
        // otherwise. The loss is capped at what the tank holds and returned, so with max 30,
        // coefficient 0.2 and a tank of 4 it drains 4, not 6.
        ishitted = true;
        hittedTimer = GeneralData.SlimeFrozentime;

        SlimeisDrag(false);

        LossTentacleNum += 1;

        float k = 0f;
        if(KnownSkills[GeneralData.Skill_Separation]){
            k = DigestionTankMax * GeneralData.SeparationLossCoefficient;
        }else{
            k = DigestionTankMax * GeneralData.LossCoefficient;
        }
        if(k > DigestionTank){
            k = DigestionTank;
        }
        DigestionTank -= k;

        return k;
    }


    ///////////////////////////////////////////////////////////////////////////////////
    // 升级提示点
    public GameObject[] LevelPoint = new GameObject[4];

}
