/*
 * Keeps a list of open popup GameObjects sorted by ascending depth and treats the last entry as
 * the top popup. Depth is the popup's distance to a reference UI camera, or the list count plus
 * one when no camera is set. ProcessPopups takes the top entry and calls its UIDialog.CloseAction.
 * CheckBackKey polls Escape and passes it to ShellManager only when no popup is recorded. The
 * class is a lazily created singleton, and every instance method works on the shared _instance
 * rather than this, so all callers see one list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace _Scripts
{
	namespace UI
	{
        namespace _UIBase
        {
            public class BackKeyManager
            {
         
                #region Singleton

                /// <summary>
                /// Single shared instance, created by Init. All list and camera state lives on this
                /// object.
                /// </summary>
                private static BackKeyManager _instance;
                /// <summary>
                /// 是否已经初始化完成
                /// </summary>
                private static bool hasInit = false;

                public static BackKeyManager Instance
                {
                    get
                    {
                        if (hasInit == false)
                        {
                           Init();
                        }
                        return _instance;
                    }
                }

                #endregion

                /// <summary>
                /// One recorded popup: its GameObject, the runtime type name of its UIDialog (empty
                /// when it has none), and the depth used for ordering.
                /// </summary>
                public class PopupStruct 
                {

                    public float _depth;
                    public GameObject _obj;
                    public string _type;

                    public PopupStruct(GameObject go, string pType, float depth)
                    {
                        _obj = go;
                        _type = pType;
                        _depth = depth;
                    }

                }

                /// <summary>
                /// Sorted by _depth ascending, so the highest depth is at the end and is treated as
                /// the top popup.
                /// </summary>
                private List<PopupStruct> _stack;

                /// <summary>
                /// When null, CalcDistBetween returns -1 and depths fall back to the list position.
                /// </summary>
                private GameObject UIRefCam = null;

                /// <summary>
                /// 加入堆栈
                /// </summary>
                /// <param name="obj"></param>
                public void AddToStack(GameObject obj)
                {
                    // Entries are matched by GameObject, so adding an object that is already
                    // recorded does nothing and keeps its old depth.
                    if (!_instance.Find(obj))
                    {
                        _instance.AddToStackImpl(obj);
                    }
                    
                }

                /// <summary>
                /// Fast paths keep the list sorted without a search: an empty list or a depth at
                /// least equal to the last one is appended, so an equal depth goes after the
                /// existing entry. Otherwise InsertImpl finds the slot.
                /// </summary>
                private void AddToStackImpl(PopupStruct ps)
                {
                    if (_instance._stack.Count == 0)
                    {
                        _instance._stack.Add(ps);
                        return;
                    }
                    
                    if (_instance._stack[_instance._stack.Count - 1]._depth <= ps._depth)
                    {
                        _instance._stack.Add(ps);
                        return;
                    }
                    
                    _instance.InsertImpl(ps._depth, ps);
                }

                private void AddToStackImpl(GameObject obj)
                {
                    string typeStr = string.Empty;
                    if (obj.GetComponent<UIDialog>() != null)
                    {
                        typeStr = obj.GetComponent<UIDialog>().GetType().ToString();
                    }
                    
                    // Distance from the popup's position to the camera's position, or the -1
                    // sentinel when no camera is set.
                    float depth = _instance.CalcDistBetween(obj);
                    PopupStruct ps = new PopupStruct(obj, typeStr, -1.0f);
                    // Vector3.Distance is never negative, so -1 can only mean no camera. In that
                    // case an entry added to a list of 2 gets depth 3 and lands at the end.
                    if (depth == -1.0f)
                    {

                        depth = _instance._stack.Count + 1;

                    }
                    ps._depth = depth;
                    _instance.AddToStackImpl(ps);
                }

                /// <summary>
                /// Returns the world-space distance between the popup and the camera transforms, or
                /// -1 when UIRefCam is null.
                /// </summary>
                private float CalcDistBetween(GameObject popup)
                {
                    if (_instance.UIRefCam == null)
                    {
                        return -1.0f;
                    }
                    return Mathf.Abs((Vector3.Distance(popup.transform.position, _instance.UIRefCam.transform.position)));
                }

                public bool isHasDialog()
                {
                    return _instance._stack.Count > 0;
                }
                /// <summary>
                /// Unity maps the Android back button to KeyCode.Escape. Recorded popups are not
                /// closed here; BackPressed runs only when the list is empty. The StartMenu check
                /// reads activeMenu after BackPressed, so it sees whatever menu BackPressed left
                /// active.
                /// </summary>
                public void CheckBackKey()
                {
                        //安卓机里的返回键  
                        if (Input.GetKeyUp(KeyCode.Escape))
                        {
                            Debug.Log(ShellManager.Instance.activeMenu.headerIndex);
                            if (!isHasDialog())
                            {
                                ShellManager.Instance.BackPressed();
                            }
                            if(ShellManager.Instance.activeMenu.name == "StartMenu")
                            {
							SDK.ShowAD(ADType.Exit);
						}
                    }
                }

                /// <summary>
                /// Called only when the list is non-empty and the new depth is below the last
                /// entry's depth. The search starts in the middle and steps right or left until the
                /// depth fits between neighbours. Example: for depths [1,3,5,7] and new depth 4,
                /// idx is 2; 5 &gt; 4 and 3 &lt;= 4, so the entry is inserted at 2, giving
                /// [1,3,4,5,7].
                /// </summary>
                private void InsertImpl(float depth, PopupStruct ps)
                {
                    int idx = _instance._stack.Count / 2;

                    // Logging only; it does not affect the chosen position.
                    Debug.Log("BackKey --> stack count --> " + _instance._stack.Count);
                    for (int i = 0; i < _instance._stack.Count; ++i)
                    {
                        Debug.Log("BackKey --> index --> " + i + " --> depth is --> " + _instance._stack[i]._depth);
                    }

                    while (true)
                    {
                        Debug.Log("BackKey --> loc is --> " + idx);
                        if (_instance._stack[idx]._depth < depth)
                        {
                            if (idx + 1 >= _instance._stack.Count)
                            {
                                _instance._stack.Add(ps);
                                break;
                            }

                            if (_instance._stack[idx + 1]._depth >= depth)
                            {
                                _instance._stack.Insert(idx + 1, ps);
                                break;
                            }

                            // Moves right by half the remaining span, for example from idx 4 in a
                            // list of 8 to idx 6.
                            idx += (_instance._stack.Count - idx) / 2;
                            if (idx > _instance._stack.Count)
                            {
                                idx = _instance._stack.Count - 1;
                            }
                            continue;
                        }

                        if (_instance._stack[idx]._depth > depth)
                        {
                            if (idx - 1 < 0)
                            {
                                _instance._stack.Insert(0, ps);
                                break;
                            }

                            if (_instance._stack[idx - 1]._depth <= depth)
                            {
                                _instance._stack.Insert(idx, ps);
                                break;
                            }

                            // Moves left by halving, and idx 1 goes straight to 0. Example: for
                            // [2,4,6,8,10] and new depth 1, idx goes 2, then 1, then 0, and the
                            // entry is inserted at 0.
                            idx = idx == 1 ? 0 : idx - (idx / 2);
                            Debug.Log("BackKey --> new loc is --> " + idx);
                            if (idx < 0)
                            {
                                idx = 0;
                            }

                            continue;
                        }

                        // On an exact depth match, the new entry goes before the existing one.
                        _instance._stack.Insert(idx, ps);
                        break;
                    }

                }

                /// <summary>
                /// Removes only the first entry whose depth equals the given value exactly, as a
                /// float comparison. The break is needed because changing a List during foreach
                /// throws on the next iteration.
                /// </summary>
                private void RemoveImpl(float depth)
                {
                    foreach (PopupStruct ps in _instance._stack)
                    {
                        if (ps._depth == depth)
                        {
                            _instance._stack.Remove(ps);
                            break;
                        }
                    }
                }

                /// <summary>
                /// Removes only the first entry with this UIDialog type name. It breaks right after
                /// Remove for the same foreach reason.
                /// </summary>
                private void RemoveImpl(string strType)
                {
                    foreach (PopupStruct ps in _instance._stack)
                    {
                        if (ps._type == strType)
                        {
                            _instance._stack.Remove(ps);
                            break;
                        }
                    }
                }

                /// <summary>
                /// Linear search using Unity's GameObject equality.
                /// </summary>
                private bool Find(GameObject objFind)
                {
                    foreach (PopupStruct ps in _instance._stack)
                    {
                        if(ps._obj == objFind)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                /// <summary>
                /// Removes the first entry for this object. An absent object is ignored.
                /// </summary>
                private void RemoveImpl(GameObject objFind)
                {
                    foreach (PopupStruct ps in _instance._stack)
                    {
                        if (ps._obj == objFind)
                        {
                            _instance._stack.Remove(ps);
                            break;
                        }
                    }
                }

                /// <summary>
                /// A repeated call keeps the existing instance, list and camera, because the object
                /// is built only when _instance is null.
                /// </summary>
                public static void Init()
                {
                    hasInit = true;
                    if (_instance == null)
                    {
                        _instance = new BackKeyManager();
                        _instance._stack = new List<PopupStruct>();
                        _instance.UIRefCam = null;
                    }
                }

                /// <summary>
                /// Returns the top entry without removing it, or null when the list is empty. The
                /// entry stays until RemoveFromStack or PopAllFromStack removes it.
                /// </summary>
                public PopupStruct PopFromStack()
                {
                    return _instance.PopFromStackImpl();
                }

                public void PopAllFromStack()
                {
                    if (_instance._stack.Count != 0)
                    {
                        _instance._stack.Clear();
                    }
                }

                private PopupStruct PopFromStackImpl()
                {
                    if (_instance._stack.Count == 0)
                    {
                        return null;
                    }
                    
                    return (_instance._stack[_instance._stack.Count - 1]);
                }

                /// <summary>
                /// 执行Dialog的关闭动画pop动画
                /// </summary>
                public void ProcessPopups()
                {
                    // The top entry stays in the list. Removal is left to a later RemoveFromStack
                    // call for that object.
                    PopupStruct ps = _instance.PopFromStack();
                    if (ps != null)
                    {
                        if (ps._obj.GetComponent<UIDialog>() != null)
                        {
                            ps._obj.GetComponent<UIDialog>().CloseAction();
                        }
                        else
                        {
                            // A top popup without a UIDialog is only logged, so it stays on top
                            // and each later call hits it again.
                            Debug.Log(ps._obj.name + " dont have UIdialog!");
                        }
                    }
                }

                /// <summary>
                /// 主动去掉堆栈里面的弹出的pop
                /// </summary>
                /// <param name="obj"></param>
                public void RemoveFromStack(GameObject obj)
                {
                    _instance.RemoveImpl(obj);
                }

                /// <summary>
                /// Only popups added after this call use the camera. Depths already recorded are
                /// not recalculated.
                /// </summary>
                public void SetUIReferenceCamera(GameObject cam)
                {
                    _instance.UIRefCam = cam;
                }
            }
        }
	}
}
