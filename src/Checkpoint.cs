/*
 * Holds one level's progress record: its lock level, cleared and locked flags, win and fail
 * counters, a win time and a total-win counter. Values are read and written through getter and
 * setter pairs, counters advance one step per call, and setCheckpoint copies state from another
 * record.
 */
using UnityEngine;

[System.Serializable]
public class Checkpoint
{
    private int lockLv;
    private bool isClear;
    private bool isLock;
    private int failCount;
    private int winCount;
    private long winTime;
    private int totalWinCount;
    public virtual int  getWinCount ()
    {
		return winCount;
    }
    public virtual void  initWinCount (int count)
    {
		this.winCount = count;
    }
    public virtual void  winCountPlus ()
    {
		winCount++;
    }
    public virtual long  getWinTime ()
    {
		return winTime;
    }
    public virtual void  setWinTime (long time)
    {
		this.winTime = time;
    }
    public virtual int  getFailCount ()
    {
		return failCount;
    }
    public virtual void  initFailCount (int num)
    {
		this.failCount = num;
    }
    public virtual void  failCountPlus ()
    {
		failCount++;
    }
    public virtual void  initTotalWinCount (int num)
    {
		this.totalWinCount = num;
    }
    public virtual void  totalWinPlus ()
    {
		totalWinCount++;
		// Once the total passes 100 it drops back to 99: from 100 a call gives 101, then 99, so
		// 100 can be held but is never exceeded.
		if (totalWinCount > 100)
			totalWinCount = 99;
    }
    public virtual int  getTotalWinCount ()
    {
		return totalWinCount;
    }
    public virtual int  getLockLv ()
    {
		return lockLv;
    }
    public virtual bool  getIsClear ()
    {
		return isClear;
    }
    public virtual bool  getIsLock ()
    {
		return isLock;
    }
    public virtual void  setIsClear (bool isclear)
    {
		isClear = isclear;
    }
    public virtual void  setIsLock (bool islock)
    {
		isLock = islock;
    }
    public virtual void  setLockLv (int n)
    {
		lockLv = n;
    }
    /// <summary>
    /// Copies only the clear flag, lock flag and lock level; the win, fail and total-win counts and
    /// the win time of this record stay as they were, and cpoint must be non-null.
    /// </summary>
    public virtual void  setCheckpoint (Checkpoint cpoint)
    {
		setIsClear (cpoint.getIsClear ());
		setIsLock (cpoint.getIsLock ());
		setLockLv (cpoint.getLockLv ());
    }
    public virtual void  clearLv ()
    {
    }
}
