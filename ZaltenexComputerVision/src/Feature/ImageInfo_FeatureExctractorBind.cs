/*
 * Ties one locked data source to the extractors that must run on it. It expands that into one
 * (source, extractor) pair per extractor, which FeatureExtractorManager runs as a flat list.
 */
using System;
using System.Collections.Generic;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public class ImageInfo_FeatureExctractorBind
    {
        private DataSrc imageInfo;
        private List<IFeatureExtractor> featureExtractors = new List<IFeatureExtractor>();

        public ImageInfo_FeatureExctractorBind(DataSrc imageInfo)
        {
            if (imageInfo == null)
                throw new ArgumentNullException("imageInfo");
            // The source is required because every pair built below shares it.
            this.imageInfo = imageInfo;
        }

        public DataSrc ImageInfo
        {
            get
            {
                return imageInfo;
            }
        }

        public List<IFeatureExtractor> FeatureExtractors
        {
            get
            {
                return featureExtractors;
            }
        }

        /// <summary>
        /// The pairs keep the list's order. An empty list gives null instead of an empty array, and
        /// the manager skips it.
        /// </summary>
        public Tuple<DataSrc, IFeatureExtractor>[] GetOne2One()
        {
            if (featureExtractors.Count == 0) return null;

            Tuple<DataSrc, IFeatureExtractor>[] retVal =
                new Tuple<DataSrc, IFeatureExtractor>[featureExtractors.Count];

            for (int i = 0; i < featureExtractors.Count; i++)
            {
                retVal[i] = new Tuple<DataSrc, IFeatureExtractor>(imageInfo, featureExtractors[i]);
            }

            return retVal;

        }
    }
}
