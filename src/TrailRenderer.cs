/*
 * Stores trail points in a growable ring buffer. Add writes a timestamped position at the newest
 * end. RemoveDeadPoints drops expired points from the oldest end. At reads by position, counting
 * from the oldest or, for negative indexes, from the newest.
 */
using System;
using UnityEngine;

[Serializable]
public class Point
{
    public float timeCreated;
    
    public Vector3 position;
    
    public bool lineBreak;
    
    public Point()
    {
    }
}

[Serializable]
public class PointArray
{
    /// <summary>
    /// One slot always stays free, so the buffer holds at most Length - 1 points before it grows.
    /// </summary>
    private Point[] arr;
    
    /// <summary>
    /// Absolute index of the oldest point.
    /// </summary>
    private int head;
    
    /// <summary>
    /// Absolute index of the newest point, or -1 after Reset.
    /// </summary>
    private int tail;
    
    private int nextFreePos;
    
    private int size;
    
    /// <summary>
    /// Loop counter kept as a field, shared by the constructor, Add and RemoveDeadPoints.
    /// </summary>
    private int i;
    
    public PointArray(int s)
    {
        this.tail = -1;
        this.arr = new Point[s];
        this.i = 0;
        
        for (; this.i < s; this.i++)
            this.arr[this.i] = new Point();
    }
    
    public virtual void Reset()
    {
        this.head = 0;
        this.tail = -1;
        this.nextFreePos = 0;
        this.size = 0;
    }
    
    public virtual void Add(Vector3 pos)
    {
        if (this.IsFull())
        {
            // Example: Length 4, head 2, size 3 gives new slots 0 to 3 filled from old slots 2, 3,
            // 0 and 1. The three points land in order at 0 to 2, and slot 3 takes the next write.
            Point[] newArr = new Point[this.arr.Length * 2];
            
            for (this.i = 0; this.i < this.arr.Length; this.i++)
                newArr[this.i] = this.arr[(this.head + this.i) % this.arr.Length];
            
            this.i = this.arr.Length;
            
            for (; this.i < newArr.Length; this.i++)
            newArr[this.i] = new Point();
            
            this.head = 0;
            this.nextFreePos = this.size;
            this.arr = newArr;
        }
        
        this.arr[this.nextFreePos].timeCreated = Time.time;
        this.arr[this.nextFreePos].position = pos;
        this.arr[this.nextFreePos].lineBreak = false;
        this.tail = this.nextFreePos;
        this.nextFreePos = (this.nextFreePos + 1) % this.arr.Length;
        this.size++;
    }
    
    public virtual int Length()
    {
        return this.size;
    }
    
    public virtual bool IsEmpty()
    {
        return this.size == 0;
    }
    
    public virtual bool NotEmpty()
    {
        return !(this.size == 0);
    }
    
    public virtual bool IsFull()
    {
        return this.size == this.arr.Length - 1;
    }
    
    public virtual Point At(int relInx)
    {
        return this.arr[this.RelativeToAbsoluteIndex(relInx)];
    }
    
    public virtual int RelativeToAbsoluteIndex(int relInx)
    {
        // Example: with Length 8 and tail 2, index -1 maps to (2 - 1 + 1 + 8) % 8 = 2, the newest
        // point.
        return relInx < 0 ? (this.tail + relInx + 1 + this.arr.Length) % this.arr.Length : (this.head + relInx) % this.arr.Length;
    }
    
    /// <summary>
    /// Relies on points being stored in creation order. With ages 1.2, 0.8 and 0.3 and a lifetime
    /// of 0.5, the scan stops at i = 2, moves head forward two slots and leaves size 1. If every
    /// point is expired, the buffer is reset.
    /// </summary>
    public virtual void RemoveDeadPoints(float lifeTime)
    {
        if (this.IsEmpty())
            return;
        
        this.i = 0;
        while (this.i < this.size)
        {
            float diff = (Time.time - this.At(this.i).timeCreated) * 1.0f;
            
            if (diff <= lifeTime)
            {
                this.head = this.RelativeToAbsoluteIndex(this.i);
                this.size -= this.i;
                return;
            }
            
            this.i += 1;
        }
        
        this.Reset();
    }
}
