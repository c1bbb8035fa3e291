/*
 * Controls one falling water drop. WaterdropInit sets its volume and state. On each unpaused
 * physics step, WaterdropShape sizes the drop from its volume, and WaterdropDown applies gravity
 * while it is normal and undivided, destroying it below -StageYMax - 1. WaterdropStateChange
 * switches the drop between normal and dragged, and tentacles and slimes read and drain its
 * Volume.
 */
using UnityEngine;

public class WaterdropControl : MonoBehaviour
{
    // 自身所携带的量
    public float Volume;

    // 移动速度
    public float Speed;

    // 状态
    public float State;

    // 是否需要进行缩小（长期使用，只有特殊情况下才会关闭）
    // 用于分裂底部小体积情况下缩小的情况
    private bool isGrowingIn;


    // 分裂出来的小水滴从大水滴上下去的时候倒计时
    public bool isDivided;

    // 动画器
    public Animator anim;

    // 管理后台
    BackStage backStage;

    private void Awake(){
        anim = GetComponent<Animator>();
        // Requires a scene object named BackStage, which each drop looks up once.
        backStage = GameObject.Find("BackStage").GetComponent<BackStage>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // 物理线程
    private void FixedUpdate()
    {
        // 暂停中断
        if(!backStage.GamePause){
            // 自动下降轨迹
            WaterdropDown();
        }
    }




    /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    // 成员函数

    // 下落逻辑实现（包含物理牵引理论）
    void WaterdropDown(){
        // 形态转化更改
        WaterdropShape();

        // 当其为普通状态且当前非分裂时，执行自由落体
        if(State == GeneralData.WaterdropState_Normal && isDivided == false){
            // 开始做自由落体运动嘞
            if(transform.position.y < GeneralData.WaterdropDownLine){
                // 增加单位下落时间速度
                Speed += GeneralData.Gravity * Time.deltaTime * 2;
            }else{
                // Above WaterdropDownLine gravity applies at its normal rate; below that line the
                // branch above doubles it, so drops speed up near the bottom.
                Speed += GeneralData.Gravity * Time.deltaTime;
            }
            
            // 自由落体的一行代码
            transform.position = transform.position + Vector3.down * Speed * Time.deltaTime;
        }

        // 落地销毁
        if(transform.position.y <= - GeneralData.StageYMax - 1){
            Destroy(gameObject);
        }
    }


    // 形态与大小控制（不会改变其位置等信息）

    ///////////////////////////////////
    // isGrowingIn: 决定是否让其体积缩小到应有大小（体积保持为目前设置的大小）
    public void WaterdropShape(bool force = false){

        // 刚出现时，适当让其平缓变大
        if(State == GeneralData.WaterdropState_Normal && isDivided == false && isGrowingIn == true){
            // 随着与地面距离减小而下降
            if(transform.position.y > GeneralData.WaterdropUpLine && transform.position.y < GeneralData.StageYMax + 0.5f){
                // 适当调整大小
                float Volquan = (GeneralData.StageYMax - transform.position.y) / (GeneralData.StageYMax - GeneralData.WaterdropUpLine) * GeneralData.WaterSize(Volume);
                // Between WaterdropUpLine and just above StageYMax, the scale grows linearly as
                // the drop falls. It is 0 at StageYMax and the full WaterSize(Volume) at
                // WaterdropUpLine, so it is half size halfway down.
                transform.localScale = new Vector3(Volquan, Volquan, 1);
            }else{
                // 不用再执行效果了，未来让其大小是正常的就行了
                if(isGrowingIn == true) isGrowingIn = false;
            }
        }else{
            // 让其正常
            float Volquan = GeneralData.WaterSize(Volume);
            // Dragged, divided or fully grown drops follow their current Volume every step, so a
            // drained drop shrinks.
            transform.localScale = new Vector3(Volquan, Volquan, 1);
        }

        // 激活初次强力修改
        if(force == true){
            float Volquan = GeneralData.WaterSize(Volume);
            // With force set, the full size is applied even during the grow-in.
            transform.localScale = new Vector3(Volquan, Volquan, 1);
        }
        
    }



    ////////////////////////////////////////////////////////////////
    // 信息初始化
    // 定值：体积
    public void WaterdropInit(float volume){
        Volume = volume;
        Speed = 0;
        State = GeneralData.WaterdropState_Normal;
        isDivided = false;
        // isGrowingIn turns on the grow-in effect; WaterdropShape turns it off once the drop leaves
        // that band.
        isGrowingIn = true;

        // Applies the size now rather than waiting for the next physics step.
        WaterdropShape();
    }

    // 状态转化
    public void WaterdropStateChange(bool drag){
        if(drag == true){
            // 改变位置
            State = GeneralData.WaterdropState_Drag;

            // Speed is zeroed so that a released drop starts its fall from rest.
            Speed = 0;

            anim.SetBool("isPicked", true);
        
        }else{
            // 改变状态
            transform.parent = null;
            State = GeneralData.WaterdropState_Normal;

            anim.SetBool("isPicked", false);
        }
    }


    // 新位置
    public void WaterdropNewPos(Vector3 pos){
        transform.position = pos;
    }
}
