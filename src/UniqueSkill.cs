/*
 * Applies two learned skills of the linked slime on each physics step. With the ray skill, it
 * draws a line from the slime along the aim arrow to where the ray meets a Wall-tagged collider.
 * With photosynthesis, it adds a fixed share of DigestionTankMax to DigestionTank every
 * PhotosynthesisTime seconds.
 */
using UnityEngine;

// 特殊技能们的实现
public class UniqueSkill : MonoBehaviour
{
    // 绑定的史莱姆
    public SlimeControl slime;

    // Start is called before the first frame update
    void Start()
    {
        PhotosynthesisPay = false;
        PhotosynthesisTimer = 0f;
    }

    private void FixedUpdate()
    {
        // 射线大师的实现
        RayCheck();

        // 光合作用
        PhotosynthesisCheck();
    }


    // 射线大师实现
    // 射线大师用的游戏对象
    public LineRenderer line;
    // 检测射线碰撞
    private void RayCheck(){
        if(slime.KnownSkills[GeneralData.Skill_Ray]){
            Vector3 pos = slime.transform.position;
            pos.z = -1.0f;
            // Both line points use z -1.
            line.SetPosition (0, pos);

            RaycastHit2D[] hitPoints = null;
            if(slime.SlimeBelong == GeneralData.BlueSlimeBelong){
                // Blue aims along the arrow's local right and green along its local left, matching
                // the mirrored tentacle angle.
                hitPoints = Physics2D.RaycastAll(slime.transform.position, (slime.AttackArrow.transform.rotation * Vector3.right).normalized );
            }else if(slime.SlimeBelong == GeneralData.GreenSlimeBelong){
                hitPoints = Physics2D.RaycastAll(slime.transform.position, (slime.AttackArrow.transform.rotation * Vector3.left).normalized );
            }
        
            // If several walls are hit, the last one in the array sets the end point. With no wall
            // hit, the end point keeps its previous position.
            foreach(RaycastHit2D hitPoint in hitPoints)
            {
                if(hitPoint.collider.gameObject.CompareTag("Wall"))
                {
                    pos = new Vector3(hitPoint.point.x, hitPoint.point.y, -1.0f);
                    line.SetPosition (1, pos);
                }
            }
        }
    }

    // 光合作用检测
    private bool PhotosynthesisPay;
    private float PhotosynthesisTimer;
    private void PhotosynthesisCheck(){
        if(slime.KnownSkills[GeneralData.Skill_Photosynthesis]){
            if(PhotosynthesisPay == false && slime.QuantityLevel >= 2){

                PhotosynthesisPay = true;
            }

            PhotosynthesisTimer += Time.deltaTime;
            // Leftover time carries over. With PhotosynthesisTime 5, coefficient 0.1 and max 30,
            // the skill adds 3 every 5 seconds, capped at the max.
            if(PhotosynthesisTimer >= GeneralData.PhotosynthesisTime){
                PhotosynthesisTimer = PhotosynthesisTimer - GeneralData.PhotosynthesisTime;

                slime.DigestionTank = slime.DigestionTank + slime.DigestionTankMax * GeneralData.PhotosynthesisCoefficient;
                if(slime.DigestionTank > slime.DigestionTankMax){
                    slime.DigestionTank = slime.DigestionTankMax;
                }
            }
        }
    }
}
