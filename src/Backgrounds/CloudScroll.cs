/*
 * Scrolls a sprite's texture by adding speed times frame time to an offset each frame and passing
 * it to the shader's _Offset property.
 */
using UnityEngine;

namespace Backgrounds
{
    public class CloudScroll : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer sr;
        [SerializeField] private Vector2 speed = new Vector2(0.05f, 0f);

        private MaterialPropertyBlock mpb;
        private Vector2 offset;
        private static readonly int Offset = Shader.PropertyToID("_Offset");

        private void Awake()
        {
            sr = GetComponent<SpriteRenderer>();
            mpb = new MaterialPropertyBlock();
        }

        private void Update()
        {
            offset += speed * Time.deltaTime;
            // Reading the block first keeps any other per-renderer values already set on it.
            sr.GetPropertyBlock(mpb);
            mpb.SetVector(Offset, offset);
            sr.SetPropertyBlock(mpb);
        }
    }
}
