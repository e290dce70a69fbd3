// Stand-in for the Unity engine (not the engine): materials, renderers, cameras, particles and the
// animator's state, with nothing drawn or animated. Art is left out; values are placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Materials keep colours by property name, and animators keep a bool table and a single state
    /// name shared by every layer.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // The "_Color" property, white until set.
        public Color color
        {
            get { return colors.TryGetValue("_Color", out Color value) ? value : new Color(1, 1, 1); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;

        // The first camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in GameObject.all)
                {
                    if (gameObject.tag == "MainCamera" && gameObject.activeSelf && gameObject.GetComponent<Camera>() != null)
                    {
                        return gameObject.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }
    }

    public class ParticleSystem : Component
    {
    }

    public struct ParticleCollisionEvent
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private string stateName;

        public void Play(string stateName)
        {
            // The new state is reported at once, for any layer index, unlike Unity, which reports
            // it only after the animator next updates.
            this.stateName = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }

        public void SetBool(string name, bool value)
        {
            // Any name is stored; Unity warns and ignores a parameter its controller lacks.
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string name;

        internal AnimatorStateInfo(string name)
        {
            this.name = name;
        }

        public bool IsName(string name)
        {
            return this.name == name;
        }
    }

    // The engine's part calls these as the animator's states change.
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
