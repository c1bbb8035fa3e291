/*
 * Grows one tentacle out of its parent slime and pulls it back. Start copies the slime's aim angle
 * (mirrored for green), speed and skills, and reverses the slime's aim sweep. Each unpaused
 * physics step lengthens or shortens the sprite's width and keeps the Ball child at the far tip. A
 * carried drop slows the tentacle according to its volume and, with the Absorb skill, is drained
 * into the slime's tank. When the width reaches zero, any drop is handed to
 * SlimeControl.GetWaterdrop, the slime's count is lowered and the tentacle destroys itself.
 */
using UnityEngine;

/// <summary>
/// 一根触手的单机控制
/// </summary>
public class TentacleManager : MonoBehaviour
{
    /// <summary>
    /// 最重要
    /// 根部不动
    /// 生成的地方****写这项保证局部坐标系
    /// 自动获取滚动状态（是否碰撞等）
    /// 方向自动确认（生成时）
    /// 防止之后方向变化
    /// </summary>
    /// 成员变量


    [Header("====Input from Slimes====")]
    // 方向记录
    public float tentacleAngle;

    // 生成点
    public Vector3 tentacleSpawnLocation;

    // 速度
    public float tentacleSpeed;

    public int slimeID;

    public string[] skills;

    public bool isTouchedWater;


    /// 用于添加小游戏
    public float tentacleSpeedCoefficient;

    /// ---------------------------------------------------------------------------------

    [Header("Others")]
    // 消除后爆炸的时候的源
    public GameObject Explosion;

    // 溶解成为小水滴的时候的源
    public GameObject WaterDrop;

    // 伸缩头部
    public Transform ball;

    public float waterWeightSlow = 1.0f;

    // 相片的描述
    public SpriteRenderer spriteRenderer;

    public SlimeControl slimeControl;

    public WaterdropControl waterdrop;

    [Header("====Tentacle Status====")]
    public bool isExtending = true;


    /////////////////////////////////////////////////////////////////////////////
    // 部分函数


    void Start(){
        // The tentacle must be instantiated as a child of a SlimeControl object, as SlimeShooting
        // does.
        slimeControl = transform.parent.GetComponent<SlimeControl>();
        tentacleAngle = slimeControl.CollmationAngle;
        if(slimeControl.SlimeBelong == GeneralData.GreenSlimeBelong){
            // Green slimes face the other way, so their angle is mirrored: an aim of 30 becomes
            // 150.
            tentacleAngle = 180 - tentacleAngle;
        }

        tentacleSpawnLocation = transform.parent.position;
        if(slimeControl.KnownSkills[GeneralData.Skill_Absorb]){
            // Speed is fixed at spawn as level speed times tentacleSpeedCoefficient, scaled
            // further by AbsorbSlowCoefficient when the slime has the Absorb skill.
            tentacleSpeed = slimeControl.GetSpeedByLevel() * tentacleSpeedCoefficient * GeneralData.AbsorbSlowCoefficient;
        }else{
            tentacleSpeed = slimeControl.GetSpeedByLevel() * tentacleSpeedCoefficient;
        }

        slimeID = slimeControl.SlimeBelong;

        // Each fired tentacle reverses the parent's aim sweep.
        slimeControl.CollmationDirection = -slimeControl.CollmationDirection;

        spriteRenderer = transform.GetComponent<SpriteRenderer>();
        ball = transform.Find("Ball");

        // 重定位
        transform.position = tentacleSpawnLocation;
        transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, tentacleAngle));
    }

    void Update()
    {
    }

    /// 相关代码
    private void FixedUpdate()
    {
        if(!slimeControl.backstage.GamePause){
            AbsorbCheck();

            // 根部自动跟进
            transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, tentacleAngle));

            // 判断是否需要移动
            if(isExtending){
                // Width changes by tentacleSpeed·waterWeightSlow per physics step, not per second.
                // A carried drop of Volume 2 halves that speed.
                spriteRenderer.size = new Vector2(spriteRenderer.size.x + tentacleSpeed * waterWeightSlow, spriteRenderer.size.y);
            }else{
                spriteRenderer.size = new Vector2(spriteRenderer.size.x - tentacleSpeed * waterWeightSlow, spriteRenderer.size.y);
            }

            // 顶部球的位置保持
            ball.position = transform.position + (spriteRenderer.bounds.center - transform.position) * 2f;

            // 销毁
            if(spriteRenderer.size.x <= 0){
                // 将会降下来的小水滴
                if(waterdrop && waterdrop != null){
                    // A drop still held at full retraction is passed to the slime, which absorbs
                    // it after a short delay.
                    slimeControl.GetWaterdrop(waterdrop);
                }

                slimeControl.SlimeisDrag(false);
                Destroy(gameObject);
            }

            if(waterdrop && waterdrop != null){
                // This is computed after the size change, so it takes effect on the next step.
                // Volume below 1 speeds the tentacle up: 0.5 doubles it.
                waterWeightSlow = 1f / waterdrop.Volume;
            }else{
                waterWeightSlow = 1.0f;
            }

            // 检查子对象
            if(ball.childCount == 0){
                // Once the drop is no longer a child of the ball, the reference is dropped.
                waterdrop = null;
            }   
        }
    }


    // 被水滴死亡，销毁这个游戏对象
    public void BeAttacked()
    {
        // This destroys the tentacle without going through the retraction path, so no drop is
        // handed over and SlimeisDrag is not called here.
        waterdrop = null;

        // 销毁或相关
        Debug.Log("be attacked!");
        Destroy(gameObject);
    }



    /// <summary>
    ///  ----------------------------------------------------------- 函数部分 -------------------------------------------------------
    /// </summary>
    

    // 吸收技能的实现
    private void AbsorbCheck(){
        // With Absorb, this moves AbsorbCoefficient per second from the carried drop into
        // DigestionTank, capped at DigestionTankMax, with any excess lost. For example,
        // coefficient 2 and dt 0.02 move 0.04 per step. When less than one step's worth remains,
        // the rest is taken whole and the drop is destroyed.
        if(waterdrop && waterdrop != null && slimeControl.KnownSkills[GeneralData.Skill_Absorb]){
            float k = Time.deltaTime * GeneralData.AbsorbCoefficient;
            if(waterdrop.Volume > k){
                waterdrop.Volume -= k;
                slimeControl.DigestionTank += k;
                if(slimeControl.DigestionTank > slimeControl.DigestionTankMax){
                    slimeControl.DigestionTank = slimeControl.DigestionTankMax;
                }
            }else{
                k = waterdrop.Volume;
                waterdrop.Volume -= k;
                slimeControl.DigestionTank += k;
                if(slimeControl.DigestionTank > slimeControl.DigestionTankMax){
                    slimeControl.DigestionTank = slimeControl.DigestionTankMax;
                }
                Destroy(waterdrop.gameObject);
                waterdrop = null;
            }
            
        }
    }
}
