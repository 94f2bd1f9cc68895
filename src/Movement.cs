/*
 * Moves an object along Direction at a speed equal to the square root of VelocityValue. It moves
 * through its Rigidbody2D in FixedUpdate or by editing the transform, and the slowdown option
 * instead moves it from Update.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    /// <summary>
    /// 当前移动方向
    /// </summary>
    public Vector2 Direction;

    /// <summary>
    /// 移动方向对应速度值
    /// </summary>
    public float VelocityValue;
    public bool UseRandomStartVelocity;
    public float RandomMinVel;
    public float RandomMaxVel;


    public bool UseRigidbodyPostion=true;//rigidbody是否为动作加载
    public bool UseLocalPostion = true; //rigidbody或transform是本地坐标还是世界坐标
    public bool Runable = true;

    private Rigidbody2D _rigidbody; //应为使用的2D游戏，所以是2D的刚体。
    private Vector2 _movement; //实际刚体移动的值

    public bool UseReduceVelocity; //目前用于子弹会随时间减速（地雷子弹球例外）
    public float ReduceDeltaVelocity; //每次FixedUpdate减少的量
    public float ReduceAtLeastKeepV; //可以最低会减少到什么速度

    /// <summary>
    /// 由于初期美术就设定为每颗子弹的scale其实是不一致的，
    /// 导致，当子弹scale大于1时，我们用固定的数值给他速度，他会相对于其他子弹跑的慢。
    /// 如果时scale小于1时，我们用固定数值给子弹速度，他又会比其他子弹跑的快。
    /// </summary>
    public bool ScaleCase=false;

    void Awake()
    {
        if (_rigidbody == null)
        {
            _rigidbody = GetComponent<Rigidbody2D>();
        }
    }
    public void Start() {
        if (UseRandomStartVelocity)
        {
            VelocityValue = Random.Range(RandomMinVel, RandomMaxVel);
        }
    }

    void Update()
    {
        if(!Runable)
        {
            return;
        }

        //速度要衰减
        if (UseReduceVelocity)
        {
            if (ReduceDeltaVelocity > 0)
            {
                // Slowdown is applied on each Update call: VelocityValue 10, step 0.5 and floor 4
                // give 9.5, then 9 and so on, until it stays at 4.
                VelocityValue -= ReduceDeltaVelocity; 
                if (VelocityValue <= ReduceAtLeastKeepV)
                {
                    VelocityValue = ReduceAtLeastKeepV;
                }
            }
        }

        // Negative values, whether from the inspector or from slowdown, are held at 0 so the
        // square root below stays defined.
        if (VelocityValue <= 0)
        {
            VelocityValue = 0f;
        }

        float trueVelocityValue = VelocityValue;
        //保证所有的速度都是增量增加
        if (ScaleCase)
        {
            // With ScaleCase, an x scale of 2 halves the value and an x scale of 0.5 doubles it.
            trueVelocityValue = (1f / transform.localScale.x) * VelocityValue;
        }
        // Example: VelocityValue 16 and Direction (3, 4) give (0.6, 0.8) * 4 = (2.4, 3.2) units
        // per second.
        _movement = Direction.normalized * Mathf.Sqrt(trueVelocityValue); //减少加速度 缓和游戏快慢
	
        if (UseReduceVelocity)
        {
            MoveByScript();
        }
    }

    void FixedUpdate()
    {
        if (!Runable)
        {
            return;
        }

        if (_rigidbody != null && !UseReduceVelocity)
        {
            // A rigidbody is used whenever one exists, unless slowdown is on.
            MoveByRigidbody();
        }
        else if (!(UseReduceVelocity))
        {
            MoveByScript();
        }
    }

    void MoveByRigidbody()
    {
        if (UseRigidbodyPostion)
        {
            Vector2 delta =  _movement * Time.fixedDeltaTime ;
            if(UseLocalPostion)
            {
                Vector3 newLocalOne = new Vector3( transform.localPosition.x + delta.x,      transform.localPosition.y+delta.y ,0);//记录一下最终的正确坐标
                // TransformPoint turns the local step into a world point using this object's
                // position, rotation and scale, and MovePosition takes that world point.
                Vector3 pos = transform.TransformPoint(delta);//由于坐标系原因跳转需要额外计算一个没有位移的坐标来作为基准,实现Local的移动
                _rigidbody.MovePosition( pos ); 
            }
            else
            {
                _rigidbody.MovePosition(_rigidbody.position + delta);
            }
        }
        else //用速度来控制
        {
            // Velocity is reset to _movement on each physics step, and the physics engine does the
            // integration.
            _rigidbody.velocity = _movement;
        }
    }

    void MoveByScript()
    {
        // fixedDeltaTime does not drop to zero when the game is paused, so without this check the
        // object would keep moving.
        if (Time.timeScale == 0f)
            return;
        if (UseLocalPostion)
        {
            Vector2 delta = _movement * Time.fixedDeltaTime;
            transform.localPosition += new Vector3(delta.x, delta.y);
        }
        else
        {
            // Translate with no Space argument moves along the object's own axes.
            transform.Translate(_movement * Time.fixedDeltaTime);
        }
    }
}
