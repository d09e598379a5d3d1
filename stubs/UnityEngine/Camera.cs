// Stands in for Unity's Camera: a perspective or orthographic projection from the camera's transform onto the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? m_aspect;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// Always the screen size, ignoring targetTexture and any viewport rect, where Unity's
        /// camera uses its pixel rect.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }

        public int pixelHeight { get { return Screen.height; } }

        public float aspect
        {
            get { return m_aspect ?? (float)pixelWidth / pixelHeight; }
            set { m_aspect = value; }
        }

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (GameObject go in PlayerLoop.s_objects)
                {
                    if (!go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.m_components)
                        if (c is Camera && ((Camera)c).enabled)
                            list.Add((Camera)c);
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// Draws nothing; Unity's Render draws the camera's view into its target right away.
        /// </summary>
        public void Render()
        {
        }

        // Half the view's height and width at the given distance in front of the camera.
        void halfExtents(float distance, out float halfWidth, out float halfHeight)
        {
            halfHeight = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            halfWidth = halfHeight * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hw, hh;
            halfExtents(local.z, out hw, out hh);
            return new Vector3((local.x / hw + 1f) * 0.5f, (local.y / hh + 1f) * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hw, hh;
            halfExtents(position.z, out hw, out hh);
            Vector3 local = new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }
    }
}
