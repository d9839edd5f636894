/*
 * A custom coroutine scheduler: CoroutineNode entries form a doubly linked list that Update
 * advances once per frame. The value an enumerator yields decides when it runs again. An int waits
 * that many frames, a float waits that many seconds, a CoroutineNode waits until that node
 * finishes, and a bool or null resumes on the next pass. The Core singleton creates its own
 * GameObject on first access. Finished nodes unlink themselves, and replayCoroutine restarts a
 * node from its enumerable source.
 */
using UnityEngine;
using System.Collections;
 
[AddComponentMenu("Scripts/Global/Other/CoroutineManager")]
public class CoroutineManager : MonoBehaviour {
    private static CoroutineManager _core;
    public static CoroutineManager Core
    {
        get 
        {
            if( _core == null )
            {
                GameObject go = new GameObject();
                go.name = "CoroutineManager";
                _core = go.AddComponent<CoroutineManager>();
            }
           
            return _core;
        }
       
    }
    /// <summary>
    /// Head of the list; addCoroutine pushes new nodes here, so a node added during a pass is first
    /// stepped on the next frame.
    /// </summary>
    CoroutineNode first;
    int currentFrame;
    float currentTime;
   
    /// <summary>
    /// Scratch fields reused by updateAllCoroutines and updateCoroutine instead of locals.
    /// </summary>
    CoroutineNode coroutine;
    CoroutineNode listNext;
    IEnumerator fiber;

    void Update() {
        updateAllCoroutines(Time.frameCount, Time.time);
    }
   
    /**
     * Starts a new coroutine
     * */
    public CoroutineNode startCoroutine(IEnumerator fiber) {
        if( fiber == null ) return null;
        CoroutineNode coroutine = new CoroutineNode(fiber);
        addCoroutine(coroutine);
        return coroutine;
    }
   
    /**
     * Starts a new coroutine
     * */
    public CoroutineNode startCoroutine(IEnumerable fiberSource) {
        if( fiberSource == null ) return null;
        CoroutineNode coroutine = new CoroutineNode(fiberSource);
        addCoroutine(coroutine);
        return coroutine;
    }
   
    /**
     * Stops all coroutines
     * */
    public void stopAllCoroutines() {
        // Dropping the head discards the whole list; the nodes are not marked finished.
        first = null;
    }
   
    /**
     * Returns true if there are coroutines not yet finished
     * */
    public bool hasCoroutines() {
        return first != null;
    }
   
    /**
     * Updates all the coroutines
     * */
    public void updateAllCoroutines(int frame, float time) {
        currentFrame = frame;
        currentTime = time;
       
        coroutine = first;
        while( coroutine != null ) {
            // The next node is read before stepping, because a finished node is unlinked and its
            // listNext cleared inside updateCoroutine.
            listNext = coroutine.listNext;
           
            // A value above 0 means a pending wait, and -1 means none; firing resets it to -1
            // before stepping. For example, yielding 2 at frame 100 stores 102, so the node steps
            // on the first pass where frame is 102 or later.
            if( coroutine.waitForFrame > 0 && frame >= coroutine.waitForFrame ) {
                coroutine.waitForFrame = -1;
                updateCoroutine(coroutine);
            } else if( coroutine.waitForTime > 0 && time >= coroutine.waitForTime ) {
                coroutine.waitForTime = -1;
                updateCoroutine(coroutine);
            } else if( coroutine.waitForCoroutine != null && coroutine.waitForCoroutine.finished ) {
                coroutine.waitForCoroutine = null;
                updateCoroutine(coroutine);
            } else if( coroutine.waitForBool ) {
                coroutine.waitForBool = false;
                updateCoroutine(coroutine);
            } else if( coroutine.waitForFrame == -1 && coroutine.waitForTime == -1 && coroutine.waitForCoroutine == null) {
                // No wait, just continue
                updateCoroutine(coroutine);
            }
           
            coroutine = listNext;
        }
       
       
    }
   
    /**
     * Updates a single coroutine
     * */
    void updateCoroutine(CoroutineNode coroutine) {
        // The caller has already cleared the wait, so after resumeCoroutine a paused node falls
        // into the no-wait branch and steps on the next pass.
        if( coroutine.paused ) return;
       
        fiber = coroutine.fiberEnum;
        if( coroutine.fiberEnum.MoveNext() ) {
            // A null yield is treated as int 1, so it waits one frame.
            object yield = fiber.Current == null ? 1 : fiber.Current;
            // The types are compared exactly, so any other yielded type, such as double or a Unity
            // YieldInstruction, throws.
            if( yield.GetType() == typeof(int) ) {
                coroutine.waitForFrame = (int)yield;
                coroutine.waitForFrame += currentFrame;
            } else if( yield.GetType() == typeof(float) ) {
                coroutine.waitForTime = (float)yield;
                coroutine.waitForTime += currentTime;
            } else if( yield.GetType() == typeof(CoroutineNode) ) {
                coroutine.waitForCoroutine = (CoroutineNode)yield;
            } else if( yield.GetType() == typeof(bool) ) {
                coroutine.waitForBool = (bool)yield;
            } else {
                throw new System.ArgumentException("CoroutineScheduler: Unexpected coroutine yield type: "+yield.GetType());
            }
        } else {
            // Setting finished lets nodes waiting on this one resume on a later pass.
            coroutine.finished = true;
            removeCoroutine(coroutine);
        }
    }
   
   
    public void addCoroutine(CoroutineNode coroutine) {
        if( first != null ) {
            coroutine.listNext = first;
            first.listPrevious = coroutine;
        }
        first = coroutine;
    }
    /// <summary>
    /// Handles the head, middle and tail cases; clearing both links afterwards lets the node be
    /// added again.
    /// </summary>
    public void removeCoroutine(CoroutineNode coroutine) {
        if( first == coroutine ) {
            first = coroutine.listNext;
        } else {
            if( coroutine.listNext != null ) {
                coroutine.listPrevious.listNext = coroutine.listNext;
                coroutine.listNext.listPrevious = coroutine.listPrevious;
            } else if( coroutine.listPrevious != null ) {
                coroutine.listPrevious.listNext = null;
            }
        }
        coroutine.listPrevious = null;
        coroutine.listNext = null;
    }
   
    public void pauseCoroutine(CoroutineNode coroutine) {
        coroutine.paused = true;
    }
   
    public void resumeCoroutine(CoroutineNode coroutine) {
        coroutine.paused = false;
    }   
   
    /// <summary>
    /// Only nodes built from an IEnumerable can replay, because a fresh enumerator is taken from
    /// fiberSource; other nodes are returned unchanged and keep running.
    /// </summary>
    public CoroutineNode replayCoroutine(CoroutineNode coroutine) {
        if( coroutine.fiberSource != null) {
            CoroutineNode newCoroutine = new CoroutineNode(coroutine.fiberSource);
            removeCoroutine(coroutine);
            addCoroutine(newCoroutine);
            return newCoroutine;
        }
        return coroutine;
    }
   
}
 
/// <summary>
/// One scheduled coroutine: its list links, its enumerator and the wait condition that
/// CoroutineManager checks each frame.
/// </summary>
public class CoroutineNode {
   
    public CoroutineNode listPrevious;
    public CoroutineNode listNext;
    public System.Collections.IEnumerable fiberSource;
    public System.Collections.IEnumerator fiberEnum;
    public bool paused;
    public bool finished;
    /// <summary>
    /// -1 is the no-wait marker; a positive value is an absolute frame number or time.
    /// </summary>
    public int waitForFrame = -1;
    public float waitForTime = -1;
    public bool waitForBool;
    public CoroutineNode waitForCoroutine;
   
    /// <summary>
    /// Keeps the source so that replayCoroutine can start it over.
    /// </summary>
    public CoroutineNode(System.Collections.IEnumerable fiberSource) {
        this.fiberSource = fiberSource;
        this.fiberEnum = fiberSource.GetEnumerator();
    }
    public CoroutineNode(System.Collections.IEnumerator _fiber) {
        this.fiberEnum = _fiber;
    }
   
    /// <summary>
    /// Shares the other node's enumerator, so stepping either node advances both.
    /// </summary>
    public CoroutineNode(CoroutineNode cn) {
        this.fiberEnum = cn.fiberEnum;
    }
   
}
