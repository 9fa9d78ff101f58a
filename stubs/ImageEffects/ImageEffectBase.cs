// Stands in for Standard Assets' ImageEffectBase: the base of a camera image effect, holding its
// material. Nothing renders, so there is no shader.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ImageEffectBase : MonoBehaviour
	{
		private Material m_Material;

		protected Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material();
				return m_Material;
			}
		}
	}
}
