/*
 * Keeps reusable instances of one prefab. Spawn takes an idle instance from the available stack
 * or, when the stack is empty, instantiates a new one and records it in the all list. Unspawn
 * pushes the instance back and deactivates it. As a result, all holds every instance the pool
 * created, and available holds the idle subset.
 */
using System.Collections;

// Object pooling helper//

[System.Serializable]
public class GameObjectPool {
    private UnityEngine.GameObject prefab;
    private Stack available;
    private ArrayList all;
    private Boo.Lang.ICallable initializationFunction;
	private bool setActiveRecursively;

    // Constructor with param
    public GameObjectPool(UnityEngine.GameObject prefab, int initialCapacity, Boo.Lang.ICallable initializationFunction,
                           bool setActiveRecursively) {
        this.prefab = prefab;
        // A positive capacity presizes both collections; zero or a negative value falls back to
        // the default sizes.
        if (initialCapacity > 0) {
            this.available    = new Stack(initialCapacity);
            this.all          = new ArrayList(initialCapacity);
        }
        else {
            available    = new Stack();
            all          = new ArrayList();
        }
        this.initializationFunction = initializationFunction;
        this.setActiveRecursively = setActiveRecursively;
    }

    // Spawn object
    public virtual UnityEngine.GameObject Spawn(UnityEngine.Vector3 position, UnityEngine.Quaternion rotation) {
        UnityEngine.GameObject e;
        if (available.Count == 0) {
            e = UnityEngine.Object.Instantiate(prefab, position, rotation) as UnityEngine.GameObject;
            // The initialization callback runs only once per instance, when it is created, and not
            // when a pooled instance is reused.
            if (initializationFunction != null) initializationFunction.Call(new object[] { e });
            all.Add(e);
        }
        else {
            e                       = available.Pop() as UnityEngine.GameObject;
            // A reused instance keeps its old transform, so its position and rotation are reset
            // before it is reactivated.
            UnityEngine.Transform t = e.transform;
            t.position              = position;
            t.rotation              = rotation;
            SetActive(e, true);
        }
        return e;
    }

    // Unspawn an object
    public virtual bool Unspawn(UnityEngine.GameObject e) {

        // The Contains check makes a second Unspawn of the same instance return false instead of
        // pushing it twice.
        if (!available.Contains(e)) {
            available.Push(e);
            SetActive(e, false);
            return true;
        }
        return false;
    }

    // pre allase game objects to reduce the spawn/deallocate time
    public virtual void PrePopulate(int count) {
        UnityEngine.GameObject[] gameObjs = new UnityEngine.GameObject[count];
        for (var i = 0; i < count; i++) {
            // All instances are spawned before any is returned; unspawning inside this loop would
            // let the next Spawn pop that same instance back.
            gameObjs[i] = this.Spawn(new UnityEngine.Vector3(-1000000, -1000000, 0), UnityEngine.Quaternion.identity);
            SetActive(gameObjs[i],false);// deactivate early rather than unspawn now
        }
        for(var i = 0; i < count; i++)
        {
            Unspawn(gameObjs[i]);
        }
    }

    // unspawn all objects
    public virtual void UnspawnAll() {
        foreach (object obj in all) {
            if((obj as UnityEngine.GameObject).active)
            {
                Unspawn(obj as UnityEngine.GameObject);
            }
        }
    }

    // Clear all
    public virtual void Clear() {
        UnspawnAll();
        available.Clear();
        all.Clear();
    }

    // get count of all actives
    public virtual int GetActiveCount() {
        // Instances not on the stack count as active; for example, 5 created with 2 idle gives 3.
        return all.Count - available.Count;
    }

    // get count of all available in queue
    public virtual int GetAvailableCount() {
        return available.Count;
    }

    // get the prefab in the pool
    public virtual UnityEngine.GameObject GetPrefab() {
        return prefab;
    }

    // for each gameObject
    public virtual void ForEach(Boo.Lang.ICallable func,bool activeOnly) {
        foreach (object obj in all) {
            if (!activeOnly || (obj as UnityEngine.GameObject).active) {
                func.Call(new object[] { obj as UnityEngine.GameObject });
            }
        }
    }

    private void SetActive(UnityEngine.GameObject obj, bool val) { 
        // The recursive call switches the object's children too; the plain flag switches only this
        // object.
        if (setActiveRecursively) {
            obj.SetActiveRecursively(val);
        }
        else {
            obj.active=val;
        }
    }
}
