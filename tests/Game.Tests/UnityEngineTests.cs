/*
 * Covers transform hierarchy math, what Object.Instantiate copies and remaps, and coroutine timing
 * over frames of the player loop. Each test resets the host first, so the scene and the frame
 * count start empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene and one clock: tests that touch them share this collection (run one at a time).
[Collection("Player loop")]
public class UnityEngineTests
{
    public UnityEngineTests() => PlayerHost.Reset();

    /// <summary>
    /// Compares by the length of the difference rather than exact equality, because rotations leave
    /// float error; the message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, expected + " != " + actual);

    [Fact]
    public void ChildKeepsItsLocalPoseWhenTheParentMovesAndTurns()
    {
        Transform parent = new GameObject("parent").transform, child = new GameObject("child").transform;
        child.SetParent(parent);
        child.localPosition = new Vector3(1, 0, 0);
        parent.position = new Vector3(10, 0, 0);
        parent.rotation = Quaternion.Euler(0, 90, 0);
        parent.localScale = new Vector3(2, 2, 2);

        // Local (1,0,0) scaled by 2 is (2,0,0); turned 90° about Y it becomes (0,0,-2); adding the
        // parent's (10,0,0) gives (10,0,-2).
        Near(new Vector3(10, 0, -2), child.position);
        Near(new Vector3(0, 90, 0), child.eulerAngles);
        child.position = new Vector3(10, 0, 4);
        // The reverse: world (10,0,4) minus the parent's position is (0,0,4); undoing the 90° turn
        // gives (-4,0,0); dividing by scale 2 gives (-2,0,0).
        Near(new Vector3(-2, 0, 0), child.localPosition);
        // Unparenting keeps the world pose, so the parent's scale of 2 moves into the child's own
        // localScale.
        child.SetParent(null);
        Near(new Vector3(10, 0, 4), child.position);
        Near(new Vector3(2, 2, 2), child.localScale);
    }

    /// <summary>
    /// Public fields are copied by Instantiate; the private field behind the property is not, so
    /// the clone keeps its initializer value 5 rather than 9.
    /// </summary>
    class Holder : MonoBehaviour
    {
        public int count = 1;
        public Transform target;
        public List<GameObject> items = new List<GameObject>();
        public Transform outside;
        int notSerialized = 5;
        public int NotSerialized { get => notSerialized; set => notSerialized = value; }
    }

    [Fact]
    public void InstantiateCopiesFieldsAndPointsInnerReferencesAtTheCopies()
    {
        var root = new GameObject("root");
        var child = new GameObject("child");
        child.transform.SetParent(root.transform);
        var outside = new GameObject("outside").transform;
        Holder h = root.AddComponent<Holder>();
        h.count = 7; h.target = child.transform; h.items.Add(child); h.outside = outside; h.NotSerialized = 9;

        GameObject copy = Object.Instantiate(root);
        Holder c = copy.GetComponent<Holder>();
        Assert.Equal("root(Clone)", copy.name);
        Assert.Equal(7, c.count);
        // References to objects inside the cloned hierarchy are remapped to their clones.
        Assert.Same(copy.transform.Find("child"), c.target);
        Assert.Same(copy.transform.GetChild(0).gameObject, c.items[0]);
        // The list is a new list, not shared with the original component.
        Assert.NotSame(h.items, c.items);
        // A reference to an object outside the cloned hierarchy is kept as is.
        Assert.Same(outside, c.outside);
        Assert.Equal(5, c.NotSerialized);

        // After DestroyImmediate, the engine's overloaded == makes the destroyed component compare
        // equal to null, while the original's component is untouched.
        Object.DestroyImmediate(copy);
        Assert.True(c == null);
        Assert.True(root.GetComponent<Holder>() != null);
    }

    /// <summary>
    /// Logs the frame count at each resume point of a Start coroutine that waits for seconds and
    /// then runs a nested enumerator.
    /// </summary>
    class Waiter : MonoBehaviour
    {
        public readonly List<string> log = new List<string>();
        IEnumerator Start()
        {
            log.Add("start " + Time.frameCount);
            yield return new WaitForSeconds(0.25f);
            log.Add("waited " + Time.frameCount);
            yield return Inner();
            log.Add("done " + Time.frameCount);
        }
        IEnumerator Inner()
        {
            yield return null;
            log.Add("inner " + Time.frameCount);
        }
    }

    [Fact]
    public void CoroutineWaitsForSecondsAcrossFrames()
    {
        Waiter w = new GameObject("w").AddComponent<Waiter>();
        for (int i = 0; i < 6; i++) PlayerHost.RunFrame(0.1f);
        // With 0.1 s frames, Start begins in frame 1 and the 0.25 s wait resumes in frame 4; the
        // nested yield null costs one more frame, and the end of the nested enumerator resumes the
        // outer one in that same frame 5.
        Assert.Equal(new[] { "start 1", "waited 4", "inner 5", "done 5" }, w.log);
    }
}
