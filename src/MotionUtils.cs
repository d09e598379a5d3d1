/*
 * Loads animation clips from asset bundles one at a time off a queue, passing each loaded clip
 * with its request args to motion_completeEvent. isDoing lets only one download run at a time.
 * Each finished or failed load starts the next queued request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MotionUtils : MonoBehaviour
{
		private bool isDoing;

		public delegate void MotionDel (AnimationClip clip, MotionEventArgs args);

		public MotionDel motion_completeEvent;

		public Queue<MotionEventArgs > motions = new Queue<MotionEventArgs> ();

		private string getMotionName (string roleId, string motionName) {
				return string.Format ("{0}@{1}.assetbundle", roleId, motionName);
		}

		public void setQueueMotion (MotionEventArgs motionArgs)
		{
				motions.Enqueue (motionArgs);
				startSetMotion ();
		}

		private void startSetMotion ()
		{
				if (isDoing ) {
						return;
				}
				if (motions.Count == 0) {
						return;
				}
				isDoing = true;
				MotionEventArgs motionArgs = motions.Dequeue ();
				StartCoroutine (initQueueMotion (motionArgs));
		}

		private IEnumerator initQueueMotion (MotionEventArgs motionArgs)
		{
				WWW www = new WWW (Utils.getMotionPath () + getMotionName (motionArgs.RoleId, motionArgs.BundleName));
				yield return www;
				// A failed download is logged and skipped without raising the event, and the queue
				// moves on.
				if (www.error != null) {
						Debug.Log ("www.error   " + www.error);
						www.Dispose ();
						isDoing = false;
						startSetMotion ();
						yield break;
				}
				AssetBundle bundle = www.assetBundle;

				AnimationClip clip = bundle.mainAsset as AnimationClip;
				isDoing = false;

				if (motion_completeEvent != null) {
						motion_completeEvent (clip, motionArgs);
				}
				// Unload(false) releases the bundle while leaving the clip already loaded from it
				// usable.
				bundle.Unload(false);
				www.Dispose ();
				startSetMotion ();
		}
}
