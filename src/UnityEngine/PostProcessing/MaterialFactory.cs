/*
 * Caches one Material per shader name so effects reuse a material instead of allocating one each
 * render. Get builds and stores the material on the first request for a name. Dispose destroys
 * every cached material and empties the dictionary, after which Get builds new ones again.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    // Small material cache made to avoid object allocation every time we need to
    // render an effect
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // An unknown shader throws before anything is cached, so a later Get for that name
                // tries Shader.Find again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the text after the last slash: "Hidden/Bloom" gives "PostFX
                // - Bloom", and with no slash LastIndexOf is -1, so the whole name is kept.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            // Destroy any cached material
            var enumerator = m_Materials.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var material = enumerator.Current.Value;
                GraphicsUtils.Destroy(material);
            }

            // Cleared after destroying, so the dictionary holds no destroyed materials for Get to
            // return.
            m_Materials.Clear();
        }
    }
}
