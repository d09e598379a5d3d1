/*
 * Lets any thread queue work that runs on Unity's main thread. addAction adds to the queue under a
 * lock, and Update empties the queue each frame in order. Awake sets instance, so callers need
 * this component to exist and be awake first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//把网络线程收到的消息放到主线程上按顺序执行
public class ThreadEventQueueUtils : MonoBehaviour
{
    public static ThreadEventQueueUtils instance;

    private Queue<Action> queue_actions = new Queue<Action>();

    void Awake()
    {
        instance = this;
    }

    public void addAction(Action action)
    {
        lock (queue_actions)
        {
            queue_actions.Enqueue(action);
        }
    }

    void Update()
    {
        while (true)
        {
            Action action;
            lock (queue_actions)
            {
                if (queue_actions.Count == 0)
                {
                    return;
                }
                action = queue_actions.Dequeue();
            }
            // Each action runs outside the lock, so it can queue more actions, and those run in
            // the same Update. If an action throws, the actions still queued wait for the next
            // frame.
            action();
        }
    }
}
