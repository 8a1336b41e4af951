using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base timed action; subclasses override Play, Stop, Finish and Release, and a finish callback
/// notifies a parent list.
/// </summary>
public class Act {
    public delegate void OnFinishCallBack(Act act);

    OnFinishCallBack m_finishCallBack = null;

    float m_delayTime = 0;

    bool m_finish = false;
    bool m_release = false;

    vp_Timer.Handle m_timer = new vp_Timer.Handle();

    /// <summary>
    /// begin play
    /// </summary>
    public void BeginPlay() {
        // Play runs once, when the timer fires after m_delayTime.
        vp_Timer.In(m_delayTime, Play, m_timer);
    }
    /// <summary>
    /// play,call virtual event
    /// </summary>
	public virtual void Play() {
        m_finish = false;
        m_release = false;
    }
    /// <summary>
    /// stop, call virtual event
    /// </summary>
	public virtual void Stop() {
        // The handle is kept after cancel, so a later BeginPlay reuses it and Stop can cancel it
        // again.
        if (m_timer != null && m_timer.Active) {
            m_timer.Cancel();
        }
    }
    /// <summary>
    /// finish, call virtual event
    /// </summary>
	public virtual void Finish() {
        // The guard makes the callback fire at most once until Play resets the flag.
        if (m_finish) {
            return;
        }
        m_finish = true;

        if (m_finishCallBack != null) {
            m_finishCallBack(this);
        }

    }
    /// <summary>
    /// release, call virtual event
    /// </summary>
	public virtual void Release() {
        if (m_release) {
            return;
        }
        m_release = true;
        // Detaches the parent callback so a released act no longer advances its list.
        m_finishCallBack = null;

        // A pending delayed Play is cancelled, so a released act does not play.
        m_timer.Cancel();
        m_delayTime = 0;
    }

    public void SetFinishCallBack(OnFinishCallBack callBack) {
        m_finishCallBack = callBack;
    }

    public void SetDely(float delyTime) {
        m_delayTime = delyTime;
    }
}

// act list
public class ActList : Act {
    /// <summary>
    /// Adding and removing children is refused while this is true.
    /// </summary>
    public bool m_playing = false;
    public List<Act> m_childAct = new List<Act>();

    /// <summary>
    /// add child act
    /// </summary>
    /// <param name="act"></param>
    public void AddChildAct(Act act) {
        if (act == null) {
            Debug.LogError("行为节点为空");
            return;
        }

        if (m_playing) {
            Debug.LogError("行为正在播放中，不能新增子节点");
            return;
        }

        // Duplicates are ignored; each added child reports to this list on finish.
        if (!m_childAct.Contains(act)) {
            act.SetFinishCallBack(OnChildActFinishCallBack);
            m_childAct.Add(act);

            Debug.Log("新增行为节点");

        }
    }

    public void AddChildAct(List<Act> actList) {
        if (actList == null) {
            Debug.LogError("行为节点列表为空");
            return;
        }

        if (m_playing) {
            Debug.LogError("行为正在播放中，不能新增子节点列表");
            return;
        }

        for (int i = 0; i < actList.Count; i++) {
            AddChildAct(actList[i]);
        }
    }

    public void RemoveChildAct(Act act) {
        if (act == null) {
            Debug.LogError("要移除的子节点为null");
            return;
        }

        if (m_playing) {
            Debug.LogError("行为正在播放，不能移除子节点");
            return;
        }

        if (m_childAct.Contains(act)) {
            m_childAct.Remove(act);
        }
    }

    public void RemoveChildAct(List<Act> listAct) {
        if (listAct == null) {
            Debug.LogError("行为节点列表为空");
            return;
        }

        if (m_playing) {
            Debug.LogError("行为正在播放中，不能移除子节点列表");
            return;
        }
        for (int i = 0; i < listAct.Count; i++) {
            RemoveChildAct(listAct[i]);
        }
    }
    /// <summary>
    /// on child act finish callback
    /// </summary>
    /// <param name="act"></param>
    public virtual void OnChildActFinishCallBack(Act act) {

    }
}

// ActParallel
public class ActParallel : ActList {
    /// <summary>
    /// Children that finished or were stopped; the list is done once it holds as many as
    /// m_childAct.
    /// </summary>
    List<Act> m_finishChildAct = new List<Act>();

    /// <summary>
    /// play
    /// </summary>
    public override void Play() {
        if (m_playing) {
            Debug.LogError("行为正在播放中");
            return;
        }

        // Only logs; with no children nothing ever reports back, so Finish is never called from a
        // child.
        if (m_childAct.Count < 1) {
            Debug.LogError("该行为没有子行为节点");
        }

        base.Play();
        // Children that finished in an earlier play or were stopped count again from none.
        m_finishChildAct.Clear();
        // Set before the children start, so a child finishing at once lets Finish clear it.
        m_playing = true;
        for (int i = 0; i < m_childAct.Count; i++) {
            if (m_childAct[i] == null) {
                continue;
            }
            m_childAct[i].BeginPlay();
        }
    }
    /// <summary>
    /// stop
    /// </summary>
    public override void Stop() {
        base.Stop();

        for (int i = 0; i < m_childAct.Count; i++) {
            if (m_childAct[i] == null) {
                continue;
            }
            if (m_finishChildAct.Contains(m_childAct[i])) {
                continue;
            }
            m_childAct[i].Stop();
            m_finishChildAct.Add(m_childAct[i]);
        }
        m_playing = false;
    }
    /// <summary>
    /// finish
    /// </summary>
    public override void Finish() {
        base.Finish();

        m_playing = false;
    }
    /// <summary>
    /// release
    /// </summary>
    public override void Release() {
        base.Release();

        for (int i = 0; i < m_childAct.Count; i++) {
            if (m_childAct[i] != null) {
                m_childAct[i].Release();
            }
        }
        m_childAct.Clear();

        m_finishChildAct.Clear();
        m_playing = false;
    }
    /// <summary>
    /// on child finish callback
    /// </summary>
    /// <param name="act"></param>
    public override void OnChildActFinishCallBack(Act act) {
        base.OnChildActFinishCallBack(act);
        if (act == null) {
            return;
        }
        if (!m_finishChildAct.Contains(act)) {
            m_finishChildAct.Add(act);
            if (IsAllFinish()) {
                Finish();
            }
        }

    }
    /// <summary>
    /// is all finish
    /// </summary>
    bool IsAllFinish() {
        // Comparing counts means null entries in m_childAct, never added here, hold completion
        // back.
        return m_finishChildAct.Count >= m_childAct.Count;
    }
}

// ActSerial
public class ActSerial : ActList {
    /// <summary>
    /// Index of the child now playing; equals the child count when the chain is done or stopped.
    /// </summary>
    int m_curIndex = 0;

    /// <summary>
    /// play
    /// </summary>
    public override void Play() {
        if (m_playing) {
            return;
        }
        m_curIndex = 0;
        base.Play();
        m_playing = true;
        // With no children this calls Finish right away, after the finish flag and m_playing are
        // set.
        PlayNextAct();
    }
    /// <summary>
    /// stop
    /// </summary>
    public override void Stop() {
        base.Stop();

        for (int i = 0; i < m_childAct.Count; i++) {
            // Children before the current index already finished and are not stopped again.
            if (i < m_curIndex) {
                continue;
            }
            if (m_childAct[i] == null) {
                continue;
            }
            m_childAct[i].Stop();
        }
        m_curIndex = m_childAct.Count;
        m_playing = false;
    }
    /// <summary>
    /// finish
    /// </summary>
    public override void Finish() {
        base.Finish();
        m_playing = false;
    }
    /// <summary>
    /// release
    /// </summary>
    public override void Release() {
        base.Release();
        m_playing = false;
        for (int i = 0; i < m_childAct.Count; i++) {
            if (m_childAct[i] != null) {
                m_childAct[i].Release();
            }
        }
        m_childAct.Clear();
    }
    /// <summary>
    /// on child act finish callback
    /// </summary>
    /// <param name="act"></param>
    public override void OnChildActFinishCallBack(Act act) {
        base.OnChildActFinishCallBack(act);
        // Any child reporting finish advances the chain, whichever child it is.
        m_curIndex++;
        PlayNextAct();
    }
    /// <summary>
    /// play next
    /// </summary>
    void PlayNextAct() {
        // A null child is not played, and nothing advances past it, so the chain halts there.
        if (m_curIndex < m_childAct.Count && m_childAct[m_curIndex] != null) {
            m_childAct[m_curIndex].BeginPlay();
        }
        if (IsAllFinish()) {
            Finish();
        }
    }
    /// <summary>
    /// is all finish
    /// </summary>
    bool IsAllFinish() {
        return (m_curIndex >= m_childAct.Count);
    }
}
