using System;
using System.Collections.Generic;
using Antares.Vizio.Runtime;
using UnityEngine;
using Xunit;

// The engine's clock, input and main camera are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Unify.Tests {
    /// <summary>
    /// Plays the host for each test: a fresh clock, input and main camera, blocks placed and
    /// played in the host's order, and every output trigger recorded as it fires.
    /// </summary>
    public abstract class Host {
        protected readonly List<string> fired = new List<string>();

        protected Host() {
            Time.time = 0;
            Time.deltaTime = 0.1f;
            Application.isPlaying = true;
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.keys.Clear();
            Input.mouseButtons.Clear();
            Camera.main = At<Camera>(0, 0, 0);
        }

        /// <summary>The block is made and placed; the test then sets its ports.</summary>
        protected T Place<T>() where T : LogicBlock, new() {
            T block = new T();
            block.TriggerActivated = fired.Add;
            block.OnInitializeDefaultData();
            return block;
        }

        /// <summary>Play starts, then the entry trigger fires once a frame.</summary>
        protected static void Play(LogicBlock block, Action entry, int frames = 1) {
            block.Awake();
            for (int i = 0; i < frames; i++) {
                entry();
                Time.time += Time.deltaTime;
            }
        }

        protected static T At<T>(float x, float y, float z) where T : Component {
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.position = new Vector3(x, y, z);
            return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
        }

        protected static void Near(Vector3 expected, object actual) {
            Assert.True(Vector3.Distance(expected, (Vector3)actual) < 1e-3f, "expected " + expected + ", got " + actual);
        }
    }
}
