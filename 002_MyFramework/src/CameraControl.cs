/*
 * Drives the fight camera. Start sets the orthographic size, picks whichever of TargetOne and
 * TargetTwo is nearer the camera's starting position, and raycasts onto the map to get the offsets
 * used for following. Each frame Update turns the current distance between the two targets into a
 * ratio of their starting distance. After F is pressed, LateUpdate uses that ratio to move toward
 * the chosen target and shrink the view; after G it eases back to the starting position and size.
 * The shake and time-scale helpers act separately on the same transform and on Time.
 */
using UnityEngine;
using MyFramework;
using DG.Tweening;
using UnityEngine.UI;

public class CameraControl : MonoBehaviour {
        
        public float ViewSize = 19.5f;
        public Camera FightCamera;
        public Transform TargetOne;
        public Transform TargetTwo;
        private Transform TargetFinal;
        private bool go = false;
        private bool back = false;

        private Vector3 moveOriginalPos;
        public float MoveSpeed;
        public float ZoomInRate;
        Vector3 velocity = Vector3.zero;
        private float SmallViewSize;

        private Vector3 mapToCamera;
        private Vector3 targetPos;
        private float zoomInOriginalDistance;
        private float zoomInNowDistances;
        private float zoomOutOriginalDistance;
        private float zoomOutNowDistance;
        private Vector3 targetToCamera;
        private float rate;
        RaycastHit hitInfo;
        public Transform camTransform;
        //抖动值
        public float shake;
        //抖动振幅
        public float shakeAmount = 0.7f;
        //抖动的衰退值
        public float decreaseFactor = 1.0f;
		//慢放速度
		public float SlowDownSpeed = 0.5f;
        //抖动时摄像机原始位置
        private Vector3 shakeOriginalPos;
		

	// Use this for initialization

	void Awake() {
        // An unassigned camTransform falls back to this object's own Transform; OnEnable, which
        // Unity runs right after Awake, reads it at once.
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }

    }
    void Start () {
		
        //设置摄像机的初始位置，角度和察觉
        FightCamera = this.GetComponent<Camera>();
        FightCamera.orthographicSize = ViewSize;
		// Uses moveOriginalPos from OnEnable, which runs before Start, and must come before
		// GetVectorFromMapToCamera, which reads TargetFinal.
		GetCloserTarget();


        mapToCamera = GetVectorFromMapToCamera();
        // Baseline for rate: if the targets start 20 apart and later are 10 apart, Update sets
        // rate to 0.5.
        zoomInOriginalDistance = Vector3.Distance(TargetOne.position, TargetTwo.position);


	}

    void OnEnable()
    {
        shakeOriginalPos = camTransform.localPosition;
        moveOriginalPos = camTransform.position;
    }

    // Update is called once per frame
    void Update () {
        
        
        zoomInNowDistances = Vector3.Distance(TargetOne.position, TargetTwo.position);
        // Rate is 1 at the start, below 1 as the targets close in and above 1 as they separate.
        rate = zoomInNowDistances / zoomInOriginalDistance;

    }

    void LateUpdate()
    {
        //按下f拉近
        if (Input.GetKey(KeyCode.F))
        {
            go = true;
            back = false;
        }
        //按下G拉远
        if (Input.GetKey(KeyCode.G))
        {
            go = false;
            back = true;

            // Both values are captured on every frame G is held, so the zoom-out is measured from
            // the camera's state on the last frame G was down.
            zoomOutOriginalDistance = Vector3.Distance(transform.position, moveOriginalPos);
            SmallViewSize = FightCamera.orthographicSize;
        }

        if (go)
        {

            MoveToTarget();
            ZoomInView();
        }

        if (back)
        {
            
            BackToOriginalPosAndView();
        }

       

    }

    void GetCloserTarget()
    {
        float distanceOne = Vector3.Distance(TargetOne.position, moveOriginalPos);
        float distanceTwo = Vector3.Distance(TargetTwo.position, moveOriginalPos);

        // On a tie TargetOne is chosen.
        if (distanceOne <= distanceTwo)
            TargetFinal = TargetOne;
        else
            TargetFinal = TargetTwo;

    }

    void Shake()
    {
        // Shake decays by deltaTime * decreaseFactor each frame, so shake 1 with decreaseFactor 1
        // gives about one second of random offsets up to shakeAmount before the position snaps
        // back.
        if (shake > 0)
        {
            camTransform.localPosition = shakeOriginalPos + Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0.0f;
            camTransform.localPosition = shakeOriginalPos;
        }

    }

    void MoveToTarget()
    {


        // The flat offset from the target to the map hit point scales with rate, so at rate 0.5
        // the point the camera looks at sits halfway between the target and the original hit
        // point.
        Vector3 v = targetToCamera * rate;
        Vector3 target = TargetFinal.position + v;
        Vector3 cameraPos = target + mapToCamera;
        transform.position = cameraPos;
    }

    void BandTargetMove(Vector3 targetPos)
    {

        transform.position = targetPos;
    }

    Vector3 ComputeCenterPos()
    {
        
        return Vector3.zero;
    }

    void ZoomInView()
    {
        // With ViewSize 19.5 and ZoomInRate 1, rate 0.5 gives 19.5 - 19.5 * 0.5 = 9.75; a rate
        // above 1 widens the view instead.
        FightCamera.orthographicSize = ViewSize-ViewSize * (1-rate) * ZoomInRate;

    }

    void BackToOriginalPosAndView()
    {
        
        zoomOutNowDistance = Vector3.Distance(transform.position, moveOriginalPos);

        // Within 0.05 units the camera snaps to the exact start and full ViewSize; back stays
        // true, so this branch repeats every frame.
        if (zoomOutNowDistance <= 0.05)
        {
            FightCamera.orthographicSize = ViewSize;

            this.transform.position = moveOriginalPos;
        }
        else
        {

            // Fraction of the return path still left: 1 on the frame G was last held, near 0 on
            // arrival.
            float zoomOutRate = zoomOutNowDistance / zoomOutOriginalDistance;
            Log.Info(FightCamera.orthographicSize);
            // MoveSpeed is the SmoothDamp smooth time, so larger values move more slowly; velocity
            // carries over between frames.
            this.transform.position = Vector3.SmoothDamp(transform.position, moveOriginalPos, ref velocity, MoveSpeed);
            // Grows from the zoomed size back to ViewSize as zoomOutRate falls, e.g. SmallViewSize 9.75,
            // zoomOutRate 0.5 gives 9.75 + 9.75 * 0.5 = 14.625.
            FightCamera.orthographicSize = SmallViewSize + (ViewSize - SmallViewSize) * (1 - zoomOutRate);
        }
        
    }

    Vector3 GetVectorFromMapToCamera()
    {
        Ray camPos = new Ray(FightCamera.transform.position, FightCamera.transform.forward);

        Vector3 v = new Vector3();

        // Casts only against layer 8, up to 10000 units; on a miss v and targetToCamera both stay
        // zero.
        if (Physics.Raycast(FightCamera.transform.position, FightCamera.transform.forward, out hitInfo, 10000, 1 << 8))
        {
            // v points from the hit point back to the camera, lowered by the chosen target's
            // height.
            v = -(hitInfo.point - FightCamera.transform.position) - new Vector3(0, TargetFinal.position.y, 0);

            // Flat x/z offset from the target to where the camera's view meets the map;
            // MoveToTarget scales it by rate.
            targetToCamera = new Vector3(hitInfo.point.x, 0, hitInfo.point.z) - new Vector3(TargetFinal.position.x, 0, TargetFinal.position.z);

            Vector3 cameraPos = TargetFinal.position + targetToCamera + v;

            Log.Info(cameraPos);
            Log.Info(moveOriginalPos);

            
        }
        else
        {

            Log.Error("Camera ray havnt detect map");
        }


        return v;

    }

	void ChangeTimeScale(float command){
		// Exact float compare: 1 slows time to SlowDownSpeed, 0 restores normal speed, and any
		// other value leaves Time.timeScale unchanged.
		if(command == 1){
			Time.timeScale = SlowDownSpeed;
		}
		else if(command==0){
			Time.timeScale = 1;
		}
	}



}
