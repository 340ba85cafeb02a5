using UnityEngine;
using UnityEngine.UI;

namespace Map.View.Cards.Animations
{
    public class CardParticlesSeed : MonoBehaviour
    {
        private static readonly int ObjectSeed = Shader.PropertyToID("_Seed");
        private const float maxRandom = 1000f;

        private Material runtimeMaterial;
        
        private void OnEnable()
        {
            var image = GetComponent<Image>();
            // Copies the material once so each card gets its own seed. Every enable gives the copy
            // a new seed.
            if (runtimeMaterial == null)
            {
                runtimeMaterial = new Material(image.material);
            }
            
            // Float Range includes the maximum, so the seed lies in [0, 1000].
            runtimeMaterial.SetFloat(ObjectSeed, Random.Range(0f, maxRandom));
            
            image.material = runtimeMaterial;
        }
    }
}
