/*
 * Draws a touch-driven aiming line that bounces off surfaces and reports the aim angle.
 * StartAimming and StopAimming messages from MsgDispatcher toggle isAimming. While it is set and
 * isMatch is true, FixedUpdate runs RotateAimStick, which casts the touch ray, computes the angle
 * into _ShotDirection and calls ReflectAimLine. ReflectAimLine recurses through bounces into
 * reflection_points and finishes by calling DrawAimLine. _ShotDirection is published over MyMqtt
 * once per sendInterval while aiming, and once more when aiming stops.
 */
using UnityEngine;
using MyFramework;

public class Aim : MonoBehaviour,IMsgReceiver
{
    /// <summary>
    /// Kept between steps: when there is not exactly one touch, the last touch ray is cast again.
    /// </summary>
    Ray rayFirstDir;
    public Transform AimPoint;                                          //反射起始点
    Vector3 reflectDir;                                                 //反射点面向的向量
    RaycastHit hitPoint;                                                //反射光线碰撞的点数据类
    Chariot chariot;                                                    //战车上的参数
    bool isAimming;                                                     //是否是瞄准状态

    int linePointNum;
    LineRenderer lineRenderer;
    /// <summary>
    /// Slot 0 is the aim origin, later slots are bounce points, and the last used slot is the line
    /// end; 15 slots cap the line at 15 points.
    /// </summary>
    Vector3[] reflection_points = new Vector3[15];                      //存储point
    public ShotDirection _ShotDirection = new ShotDirection();
    /// <summary>
    /// Incremented at the start of each ReflectAimLine call, so the first call works with 2 and
    /// writes slot 1; it is reset to 1 when a line is finished.
    /// </summary>
    int reflection_index = 1;                                           //起始计数
    /// <summary>
    /// Total line length handed to ReflectAimLine; each bounce subtracts the distance already
    /// travelled.
    /// </summary>
    public float Length { get; set; }

    private float sendTimer;                                             //计时器
    private float sendInterval = 1;                                      //发送间隔

    /// <summary>
    /// FixedUpdate returns at once while this is false, so the line is neither updated nor hidden.
    /// </summary>
    public bool isMatch { get; set; }             //是否匹配炮台
    void Start()
    {
        chariot = GetComponent<Chariot>();
        lineRenderer = GetComponent<LineRenderer>();
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.StartAimming, StartAimming);
        MsgDispatcher.RegisterLogicMsg(this, SysDefine.Events.StopAimming, StopAimming);
    }

    void OnDestroy()
    {
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.StartAimming, StartAimming);
        MsgDispatcher.LogoutLogicMsg(this, SysDefine.Events.StopAimming, StopAimming);
    }

    void FixedUpdate()
    {
        if (!isMatch) return;
        if (isAimming)
        {
            RotateAimStick();
            // The step that sends adds no fixedDeltaTime, so with a 0.02 s step and a 1 s interval
            // a send happens about every 51 steps.
            if (sendTimer >= sendInterval)            //上传瞄准方向数据
            {
                SendShotDirToServer();
                sendTimer = 0;
            }
            else
            {
                sendTimer += Time.fixedDeltaTime;
            }
        }
        else
        {//不发射时把LineRenderer隐藏
            lineRenderer.positionCount = 0;        
        }
    }

    /// <summary>
    /// 每帧实时旋转瞄准线
    /// </summary>
    private void RotateAimStick()
    {
        // Only a single touch updates the ray; no touch or several touches keep the previous ray.
        if (Input.touchCount == 1)
        {
            Touch oneTouch = Input.touches[0];
            rayFirstDir = Camera.main.ScreenPointToRay(oneTouch.position);   //将鼠标位置转成射线
        }
        // The aim surface is layer 8 within 50 units; on a miss, reflectDir and slot 0 keep their
        // last values, and the line is still redrawn below.
        if (Physics.Raycast(rayFirstDir, out hitPoint, 50, 1 << 8))
        {//判断射线是否碰到对应层，将射线缩成两个点

            GetShootDirection(hitPoint.point);
            //求出发射点到射线射到的点的向量
            reflectDir = hitPoint.point - AimPoint.position;
            //将第一个点添加到保存的位置，以便后续对向量进行反射计算
            reflection_points[0] = AimPoint.position;
        }
        // Runs on every aiming step, whether or not the aim ray hit.
        ReflectAimLine(AimPoint.position, Length);
    }

    /// <summary>
    /// 收集反射线的计算
    /// </summary>
    /// <param name="startPoint">发射点</param>
    /// <param name="length">长度</param>
    private void ReflectAimLine(Vector3 startPoint, float length)
    {
        reflection_index++;                           //记录射线数量
        //定义射线，给定射线初始点和射线向量
        Ray ray = new Ray(startPoint, reflectDir);
        RaycastHit hit;
        hit = new RaycastHit();
        // Layer 9 holds the surfaces that bounce the line; once the point array is full the line
        // ends here.
        if (reflection_index < reflection_points.Length && Physics.Raycast(ray, out hit, length, 1 << 9))
        {//射线碰撞检测，如果有碰到给定层，则改变射线的方向
            // reflection_index - 1 is this hit's slot: 1 on the first call, 2 on the second, and
            // so on.
            reflection_points[reflection_index - 1] = hit.point;       //保存该点
            if (reflection_index == 2)                      //只有第一个射线才执行
            {
                // On the first bounce the segment started at AimPoint, so hit.point -
                // AimPoint.position points the same way as reflectDir.
                reflectDir = Vector3.Reflect(hit.point - AimPoint.position, hit.normal);
            }
            else
            {
                reflectDir = Vector3.Reflect(reflectDir, hit.normal);//计算反射矢量方向
            }
            // Example: length 10 and a hit 4 units from startPoint leave 6 for the next segment.
            float newLength = length - (hit.point - startPoint).magnitude;   //计算射线除去撞击点剩下的长度
            // 递归
            ReflectAimLine(hit.point, newLength);

        }
        else
        {//未碰到反射层，计算出射线剩下的长度
            // Reached when nothing is hit or the array is full; the segment runs its whole
            // remaining length, and with a full array the index is 15, so the end point fills slot
            // 14.
            Vector3 endPoint = startPoint + reflectDir.normalized * length;
            reflection_points[reflection_index - 1] = endPoint;
            linePointNum = reflection_index;                     //保存射线的个数
            reflection_index = 1;                                //清除计数标志，为下一次循环做准备
            DrawAimLine(linePointNum);                           //传入射线的个数
        }
    }

    /// <summary>
    /// 绘制瞄准线
    /// </summary>
    /// <param name="pointCount">点的个数</param>
    private void DrawAimLine(int pointCount)
    {
        if (pointCount > 1)
        {
            // Positions are copied from reflection_points in order, slots 0 to pointCount - 1.
            lineRenderer.positionCount = pointCount;              //设置线段条数
            for (int i = 0; i < pointCount; i++)
            {
                lineRenderer.SetPosition(i, reflection_points[i]);//绘制射线
            }
        }
    }
    /// <summary>
    /// 计算射击的方向
    /// </summary>
    /// <param name="mousePoint"></param>
    private void GetShootDirection(Vector3 mousePoint)
    {
        // Stays 0 when the target's x equals the chariot's x, or when OriginalDrection is neither
        // forward nor back.
        float angle = 0;
        Vector3 v = (mousePoint - chariot.transform.position);
        // Vector3.Angle gives 0 to 180 degrees, so the sign of the x offset picks the side and
        // yields a 0 to 360 angle: facing forward, a target 90 degrees toward +x gives 270, and
        // toward -x gives 90.
        if (chariot.OriginalDrection == Vector3.forward)
        {
            if (mousePoint.x - chariot.transform.position.x > 0)
            {
                angle = 360 - Vector3.Angle(chariot.OriginalDrection, v);
            }
            else if (mousePoint.x - chariot.transform.position.x < 0)
            {
                angle = Vector3.Angle(chariot.OriginalDrection, v);
            }
        }
        else if (chariot.OriginalDrection == -Vector3.forward)
        {
            // Facing back, a target 90 degrees toward +x gives 180 + 90 = 270, the same as in the
            // forward case.
            if (mousePoint.x - chariot.transform.position.x > 0)
            {
                angle = 180 + Vector3.Angle(chariot.OriginalDrection, v);
            }
            else if (mousePoint.x - chariot.transform.position.x < 0)
            {
                angle = 180 - Vector3.Angle(chariot.OriginalDrection, v);
            }
        }
        // Stored as text; it is only sent at the next publish.
        _ShotDirection.Direction = angle.ToString();
    }

    private void SendShotDirToServer()
    {
        // Publishes on HD_AimDirection; it is called from the timed branch in FixedUpdate and from
        // StopAimming.
        Singleton<MyMqtt>.Instance().PublishMsg<ShotDirection>(SysDefine.Topics.HD_AimDirection, _ShotDirection);
    }


    #region IMsgReceiver Support 消息响应函数
    /// <summary>
    /// 开始瞄准
    /// </summary>
    /// <param name="paramList"></param>
    private void StartAimming(params object [] paramList)
    {
        isAimming = true;
    }

    /// <summary>
    /// 结束瞄准
    /// </summary>
    /// <param name="paramList"></param>
    private void StopAimming(params object [] paramList)
    {
        isAimming = false;
        // Sends the final direction at once, without waiting for the next interval.
        SendShotDirToServer();
    }

    #endregion

    /// <summary>
    /// 瞄准数据类(方向)
    /// </summary>
    public class ShotDirection
    {
        public ShotDirection()
        {
            // 0 is what gets sent if no direction has been computed yet.
            Direction = "0";
        }
        /// <summary>
        /// 方向
        /// </summary>
        public string Direction { get; set; }
    }
}
