/*
 * Holds one extraction request for FeatureExtractorManager: how to lock a data source, the id to
 * stamp on it, and the extractors to run against it. The extractor list starts empty, and callers
 * fill it through FeaturesToBeExtracted before Execute runs.
 */
using System;
using System.Collections.Generic;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public class FeatureAccessConfigurations
    {
        private List<IFeatureExtractor> featuresToBeExtracted = new List<IFeatureExtractor>();

        /// <summary>
        /// The url is not checked and may be null. A photoId of 0 makes FeatureExtractor key its
        /// cache by Url instead of Id.
        /// </summary>
        public FeatureAccessConfigurations(string url, int photoId, object dataSrcBaseObject, IDataSrcAccessManager dataSrcAccessManager)
        {
            if (dataSrcBaseObject == null)
                throw new ArgumentNullException("dataSrcBaseObject");

            if (dataSrcAccessManager == null)
                throw new ArgumentNullException("dataSrcAccessManager");

            Url = url;
            DataSrcBaseObject = dataSrcBaseObject;
            DataSrcAccessManager = dataSrcAccessManager;
            PhotoId = photoId;
        }

        public int PhotoId
        {
            get;
            private set;
        }

        public string Url
        {
            get;
            private set;
        }

        public object DataSrcBaseObject
        {
            get;
            private set;
        }

        public IDataSrcAccessManager DataSrcAccessManager
        {
            get;
            private set;
        }

        public List<IFeatureExtractor> FeaturesToBeExtracted
        {
            get
            {
                return featuresToBeExtracted;
            }
        }
    }
}
