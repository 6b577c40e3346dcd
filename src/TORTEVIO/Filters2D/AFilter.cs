/*
 * Base for components that apply a shader effect to a sprite renderer, a UI graphic or a whole
 * camera image, also in edit mode. Setup finds which of the three the object carries. Subclasses
 * then build a DontSave material for it and push their values through UpdateShader, which each
 * subclass gates on _isDirty. After the first Start, OnEnable and OnDisable swap that material in
 * and out, and OnWillRenderObject or OnRenderImage is where pending changes reach it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORTEVIO.Filters2D
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public abstract class AFilter : MonoBehaviour
    {
        static protected Shader defaultSpriteShader;

        /// <summary>
        /// Values equal Unity's CompareFunction ones, so a cast to float gives the number the UI
        /// shaders read as _StencilComp.
        /// </summary>
        protected enum uiStencilComparaisonFuncitonValue
        {
            ALWAYS = (int)UnityEngine.Rendering.CompareFunction.Always,
            NEVER = (int)UnityEngine.Rendering.CompareFunction.Never,
            LESS = (int)UnityEngine.Rendering.CompareFunction.Less,
            EQUAL = (int)UnityEngine.Rendering.CompareFunction.Equal,
            LESS_EQUAL = (int)UnityEngine.Rendering.CompareFunction.LessEqual,
            GREATER = (int)UnityEngine.Rendering.CompareFunction.Greater,
            NOT_EQUAL = (int)UnityEngine.Rendering.CompareFunction.NotEqual,
            GREATER_EQUAL = (int)UnityEngine.Rendering.CompareFunction.GreaterEqual
        }

        protected Renderer _renderer;
        protected Camera _camera;
        protected MaskableGraphic _maskableGraphic;
        /// <summary>
        /// Set once setup has run; OnEnable does nothing before that, so the first enable leaves
        /// material work to Start.
        /// </summary>
        protected bool _started = false;
        protected bool _isUIElement = false;
        protected bool _isCameraFilter = false;

        [HideInInspector]
        [SerializeField]
        protected Material _customMaterial;
        /// <summary>
        /// The renderer's material before the filter replaced it, serialized so that disabling can
        /// put it back.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        protected Material _oldMaterial;
        protected Material _cameraMaterial;
        /// <summary>
        /// Starts true so the first UpdateShader writes every value; setters and callbacks set it,
        /// and UpdateShader clears it after a full write.
        /// </summary>
        protected bool _isDirty = true;

        protected abstract void UpdateShader();
        public abstract void CopyEffect(AFilter from);

        protected virtual void OnEnable()
        {
            if (!_started)
                return;

            if (!_isCameraFilter)
            {
                SetupSpriteMaterial();
            }
            else
            {
                SetupCameraMaterial();
            }
        }

        protected virtual void Start()
        {
            if (!_started)
            {
                Setup();

                if (!_isCameraFilter)
                {
                    SetupSpriteMaterial();
                }
                else
                {
                    SetupCameraMaterial();
                }

                _started = true;
            }
        }

        protected virtual void OnValidate()
        {
            _isDirty = true;
            UpdateShader();
        }

        protected virtual void OnDisable()
        {
            if (!_isCameraFilter)
            {
                ResetSpriteMaterial();
            }
            else
            {
                ResetCameraMaterial();
            }
        }

        /// <summary>
        /// Frees the materials built by SetupSpriteCustomMaterial and SetupCameraMaterial, and
        /// clears _started so a later Start would rebuild them.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (_customMaterial != null)
            {
                DestroyImmediate(_customMaterial);
            }

            if (_cameraMaterial != null)
            {
                DestroyImmediate(_cameraMaterial);
            }

            _started = false;
        }	

        protected virtual void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
            // With a material the frame is drawn through it, and values changed since are pushed
            // afterwards, so they show from the next frame.
            if (_cameraMaterial)
            {
                Graphics.Blit(src, dest, _cameraMaterial);
                UpdateShader();
            }
            else
            {
                Graphics.Blit(src, dest);
            }
        }

        protected virtual void OnWillRenderObject()
        {
            UpdateShader();
        }

        /// <summary>
        /// Animation writes fields directly and bypasses the setters, so the flag is set here; UI
        /// graphics update right away, renderers on their next OnWillRenderObject.
        /// </summary>
        protected virtual void OnDidApplyAnimationProperties()
        {
            _isDirty = true;

            if (_isUIElement)
            {
                UpdateShader();
            }
        }

        protected virtual void Setup()
        {
            _isCameraFilter = (_camera = GetComponent<Camera>()) != null;

            if (!_isCameraFilter)
            {
                if (!defaultSpriteShader)
                {
                    defaultSpriteShader = Shader.Find("Sprites/Default");
                }

                // A MaskableGraphic wins over a Renderer; without a Camera the object is expected
                // to carry one of them.
                if ((_maskableGraphic = GetComponent<MaskableGraphic>()))
                {
                    _isUIElement = true;
                }
                else
                {
                    _renderer = GetComponent<Renderer>();
                }

                _oldMaterial = _isUIElement ? _maskableGraphic.defaultMaterial : _renderer.sharedMaterial;
            }
        }

        protected virtual void SetupSpriteCustomMaterial(Shader shader)
        {
            // DontSave keeps this runtime material out of the scene file, and assigning
            // sharedMaterial makes Unity create no per-renderer copy.
            _customMaterial = new Material(shader);
            _customMaterial.hideFlags = HideFlags.DontSave;

            if (_isUIElement)
            {
                _maskableGraphic.material = _customMaterial;
            }
            else
            {
                _renderer.sharedMaterial = _customMaterial;
            }
        }

        protected virtual void SetupSpriteMaterial()
        {
            // Before setup this defers to the subclass Start, which both sets up and assigns the
            // material.
            if (!_started)
            {
                Start();
            }
            else if (!_isCameraFilter)
            {
                if (_isUIElement)
                {
                    _maskableGraphic.material = _customMaterial;
                }
                else
                {
                    _renderer.sharedMaterial = _customMaterial;
                }
            }
        }

        protected virtual void ResetSpriteMaterial()
        {
            if (!_isCameraFilter && (_maskableGraphic || _renderer))
            {
                if (_isUIElement)
                {
                    _maskableGraphic.material = _maskableGraphic.defaultMaterial;
                }
                else
                {
                    // A missing saved material is replaced by a new one on the default sprite
                    // shader, so the renderer is left with a plain sprite material instead of the
                    // filter's.
                    if (!_oldMaterial)
                    {
                        _oldMaterial = new Material(defaultSpriteShader);
                    }

                    _renderer.sharedMaterial = _oldMaterial;
                }
            }
        }

        /// <summary>
        /// Full-screen blit material: culling and depth writes off, depth test always, passed as raw
        /// integers to the shader.
        /// </summary>
        protected virtual void SetupCameraMaterial(Shader shader)
        {
            _cameraMaterial = new Material(shader);
            _cameraMaterial.hideFlags = HideFlags.DontSave;
            _cameraMaterial.SetInt("_Cull", 0);
            _cameraMaterial.SetInt("_ZWrite", 0);
            _cameraMaterial.SetInt("_ZTest", (int)UnityEngine.Rendering.CompareFunction.Always);
        }

        /// <summary>
        /// Cameras need no reassignment on enable because the material is only used in
        /// OnRenderImage, so only pending values are pushed.
        /// </summary>
        protected virtual void SetupCameraMaterial()
        {
            UpdateShader();
        }

        /// <summary>
        /// Left empty: a disabled camera filter stops getting OnRenderImage, so there is nothing to
        /// restore.
        /// </summary>
        protected virtual void ResetCameraMaterial()
        {
        }
    }
}
