// Stands in for Standard Assets' ImageEffectBase: the base of a camera image effect, holding the
// material made from its shader. Nothing renders, so the shader is never compiled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;
		private Material m_Material;

		protected Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material(shader);
				return m_Material;
			}
		}
	}
}
