// Plain stand-in for the maker's "Easy" theme templates: it makes one TextureAnimationTemplate per
// node of the clustering tree; the themes' looks are not drawn here.
using System.Collections.Generic;
using Zaltenex.DataMining.SpaceTimeClustering.Clustering;
using Zaltenex.Geographic;

namespace Zaltenex.Storytelling.SpaceTime.OpenGLAnimations.Easy
{
    /// <summary>Makes the animation templates of a clustering tree for a square canvas.</summary>
    public class TemplateFactory_Easy
    {
        public TemplateFactory_Easy(int width, int height, float scale)
        {
        }

        /// <summary>The template tree of the cluster tree under root.</summary>
        public IAnimationTemplate Create(ClusterNode root, List<GeoTimeRecord> records, string brandedTheme)
        {
            return CreateTemplate(root);
        }

        static TextureAnimationTemplate CreateTemplate(ClusterNode node)
        {
            var template = new TextureAnimationTemplate(node);
            foreach (var child in node.Children)
            {
                template.Children.Add(CreateTemplate(child));
            }
            return template;
        }
    }
}
