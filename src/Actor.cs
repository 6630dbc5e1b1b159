/*
 * Models one player on the court. Awake attaches the move, bump and animator controllers and, at
 * high enough quality, sprint and run effects. Init must come after teamId, teamPlayerId, teamType
 * and actorType are set: it loads table data and attaches AI or player direction control.
 * SetMaxSpeed and SetMinSpeed steer by writing the bump controller's desired direction and speed,
 * and ResetPos and ResetHalf put the actor back on its spot.
 */
using _Scripts.CsvData;
using _Scripts.CsvDataUtil;
using System;
using UnityEngine;


public class Actor : MonoBehaviour
{
    [NonSerialized]
    public int teamId;
    [NonSerialized]
    public int teamPlayerId;
    [NonSerialized]
    public E_TeamType teamType;

    [NonSerialized]
    public E_ActorType actorType;
    [NonSerialized]
    public int actorId;

    [NonSerialized]
    public GameObject shadowObj;

    E_MoveType moveType;
    public E_MoveType MoveType
    {
        set
        {
            // Only a Sprinting or Runing request while in Hold is dropped; every other request
            // notifies OnStateChange first, even when the value matches the current one.
            if (moveType != E_MoveType.Hold || value != E_MoveType.Sprinting && value != E_MoveType.Runing)
            {
                OnStateChange(value);
                if (moveType != value)
                {
                    moveType = value;
                }
            }
        }
        get
        {
            return moveType;
        }
    }

    public Action<E_MoveType> OnStateChange;

    [NonSerialized]
    public MoveController moveController;
    [NonSerialized]
    public BumpController bumpController;
    [NonSerialized]
    public AnimatorController animatorController;
    [NonSerialized]
    public DirectionController directionController;

    /// <summary>
    /// Copied from the team table entry in SetTeam and passed to the AI state machine.
    /// </summary>
    public int[] aiGroup;

    //属性
    public RoleAttri roleAttri;
    //动作
    public RoleActionAttri roleActionAttri;


    //篮球
    public Transform basketballBone;
    
    //中篮的ID
    [NonSerialized]
    public int basketId;
    //中扣的id
    [NonSerialized]
    public int dunkId;



    GameObject sprintFx;
    GameObject runFx;

    Vector3 dirPos = Vector3.zero;
    private void Awake()
    {
        // Needs an Animator on this object or a child; the event receiver is added to that
        // Animator's object.
        GetAnimationEvent getAnimationEvent = GetComponentInChildren<Animator>().gameObject.AddComponent<GetAnimationEvent>();

        moveController = gameObject.AddComponent<MoveController>();
        bumpController = gameObject.AddComponent<BumpController>();
        animatorController = gameObject.AddComponent<AnimatorController>();
        //篮球的位置
        basketballBone = HelpUtil.FindHideChildGameObject(this.transform, "Basketball");

        // When effects are off, sprintFx and runFx stay null, and the Set and Hide effect methods
        // then do nothing.
        if (QualityManager.isShowFx())
        {
            //冲刺线特效
            sprintFx = Instantiate(Resources.Load("Fx/effect_speedLine01")) as GameObject;
            sprintFx.transform.parent = transform;
            sprintFx.transform.localPosition = Vector3.zero;
            sprintFx.transform.localScale = Vector3.one;

            //跑动特效
            runFx = Instantiate(Resources.Load("Fx/effect_run01")) as GameObject;
            runFx.transform.parent = transform;
            runFx.transform.localPosition = Vector3.zero;
            runFx.transform.localScale = Vector3.one;
        }
    }

    public void Init()
    {
        SetTeam();
        
        //设置方向控制器
        if (actorType == E_ActorType.AIPlayer)
        {
            directionController = gameObject.AddComponent<AIDirection>();
            ((AIDirection)directionController).Init();
        }
        else
        {
            directionController = gameObject.AddComponent<PlayerDirection>();
        }
        //初始化移动控制器
        this.moveController.Init();
    }

    public void SetTeam()
    {
        Team team = CsvUtils.GetTeam(teamId, teamPlayerId);
        // With no table entry, aiGroup, roleAttri and roleActionAttri keep their previous values.
        if (team == null)
        {
            return;
        }

        aiGroup = team.aiGroup;

        // Tutorial mode takes fixed attribute rows chosen by side instead of the team's own
        // attribute id, but the action attributes still come from the team.
        if (GameManager.Instance.modeManager.type == E_ModeStateType.Tutorial)
        {
            if (teamType == E_TeamType.Enmey)
            {
                roleAttri = CsvUtils.GetRoleAttri(21);
            }
            else
            {
                roleAttri = CsvUtils.GetRoleAttri(22);
            }
        }
        else
        {
            //属性
            roleAttri = CsvUtils.GetRoleAttri(team.attriID);
        }
 
        //动作
        roleActionAttri = CsvUtils.GetRoleActionAttri(team.actionAttriID);
    }
    #region 对外方法

    public void ResetPos(bool isNeedFx = false)
    {
        //隐藏特效
        HideAllFx();
        //把actor放到自己的站位上
        Vector3 targetPos = PointManager.Instance.getPos(actorId);

        transform.position = targetPos;
        bumpController.speed = 0;
        // Without the spawn effect, the actor is turned toward the world origin, flattened to the
        // ground plane.
        if (!isNeedFx)
        {
            Vector3 target = Vector3.zero - targetPos;
            //改变角色的朝向
            target.y = 0;
            transform.rotation = Quaternion.LookRotation(target, Vector3.up);
        }
        if (isNeedFx)
        {
            //产生一个出生特效
            GameManager.Instance.fxManager.ShowBornFx(actorId);
        }
        else
        {
            //删除一个出生特效
            GameManager.Instance.fxManager.HideBornInFx(actorId);
        }
        //设置阴影
        ShowShadow(); 
    }

    #region 特效
    public void HideAllFx()
    {
        HideLineFx();
        HideRunFx();
    }

    //设置阴影和隐藏阴影
    public void ShowShadow()
    {
        if (shadowObj != null)
        {
            shadowObj.SetActive(true);
        }
    }

    public void HideShadow()
    {
        if (shadowObj != null)
        {
            shadowObj.SetActive(false);
        }
    }

    //设置冲刺和隐藏冲刺
    public void SetLineFx()
    {
        if (sprintFx!=null && !sprintFx.activeSelf)
        {
            sprintFx.SetActive(true);
        }
    }

    public void HideLineFx()
    {
        if (sprintFx!=null && sprintFx.activeSelf)
        {
            sprintFx.SetActive(false);
        }
    }

    //设置跑动和隐藏跑动
    public void SetRunFx()
    {
        if (runFx != null && !runFx.activeSelf)
        {
            runFx.SetActive(true);
        }
    }

    public void HideRunFx()
    {
        if (runFx != null && runFx.activeSelf)
        {
            runFx.SetActive(false);
        }
    }

    #endregion


    /// <summary>
    /// Maps the 2D input (x, y) to the world direction (x, 0, y). For the local player it also
    /// moves the shared direction indicator to half a unit above the actor and points it that way.
    /// </summary>
    public void SetMaxSpeed(Vector2 pos)
    {

        bumpController.desiredDir = new Vector3(pos.x, 0, pos.y);
        bumpController.desiredSpeed = bumpController.maxSpeed;
        if (actorType == E_ActorType.MyPlayer)
        {
            if (!GameManager.Instance.dirObj.activeSelf)
            {
                GameManager.Instance.dirObj.SetActive(true);
            }
            dirPos = transform.position;
            dirPos.y += 0.5f;
            GameManager.Instance.dirObj.transform.position = dirPos;
            GameManager.Instance.dirObj.transform.rotation = Quaternion.LookRotation(new Vector3(pos.x, 0, pos.y));
        }
    }

    public void SetMinSpeed(Vector2 pos)
    {
        // Stops by zeroing both the desired direction and the desired speed. The local player's
        // indicator is hidden unconditionally.
        bumpController.desiredDir = Vector3.zero;
        bumpController.desiredSpeed = 0;
        if (actorType == E_ActorType.MyPlayer)
        {
            GameManager.Instance.dirObj.SetActive(false);
        }
    }

    /// <summary>
    /// Squared distance avoids the square root, so compare it against squared ranges.
    /// </summary>
    public float SqrDisTarget(Transform target)
    {
        return Vector3.SqrMagnitude(target.transform.position - transform.position);
    }

    public float SqrDisTarget(Vector3 target)
    {
        return Vector3.SqrMagnitude(target - transform.position);
    }

    /// <summary>
    /// Sets the state to Idle before resetting the move controller and position, so OnStateChange
    /// hears the change first.
    /// </summary>
    public void ResetHalf()
    {
        MoveType = E_MoveType.Idle;
        moveController.ResetInit();
        ResetPos();
    }
    #endregion
}
