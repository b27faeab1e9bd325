/*
 * Runs every configured extractor over its locked source and regroups the results per
 * configuration. Execute locks each config's source through its access manager and stamps the
 * photo id on it. It flattens the configs into (source, extractor) pairs, in config order and then
 * extractor order, runs them, and unlocks in a finally block. It then walks the configs again in
 * the same order and hands each one its slice of the flat result array. Callers fill Configs
 * before calling Execute, and FeatureExtractionExecutionError reports failures per pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zaltenex.ComputerVision.Source;

namespace Zaltenex.ComputerVision.Feature
{
    public sealed class FeatureExtractorManager : IFeatureExtractorManager
    {
        private List<FeatureAccessConfigurations> configs = new List<FeatureAccessConfigurations>();

        public FeatureExtractorManager()
        {
        }

        public List<IFeatureResults> Execute()
        {
            // With no configs there is nothing to lock, and the result is null rather than an
            // empty list.
            if (configs.Count == 0)
                return null;

            List<ImageInfo_FeatureExctractorBind> sources = new List<ImageInfo_FeatureExctractorBind>();
            IFeatureExtractorResult[] results;

            try
            {
                foreach (var c in configs)
                {
                    var src = c.DataSrcAccessManager.Lock(c.Url, c.DataSrcBaseObject);
                    // The id comes from the config and replaces whatever the source had, so cache
                    // lookups in FeatureExtractor see the caller's photo id.
                    src.Id = c.PhotoId;

                    var bind = new ImageInfo_FeatureExctractorBind(src);

                    bind.FeatureExtractors.AddRange(c.FeaturesToBeExtracted);

                    sources.Add(bind);
                }


                var one2oneBind = new List<Tuple<DataSrc, IFeatureExtractor>>();

                foreach (var s in sources)
                {
                    // A config with no extractors yields null here and adds no pairs.
                    var one2one = s.GetOne2One();
                    if (one2one != null)
                        one2oneBind.AddRange(one2one);
                }

                results = new IFeatureExtractorResult[one2oneBind.Count];
                // With several pairs, every one runs even if an earlier one throws. Each exception
                // is stored at its pair's index, and all of them are raised together afterwards in
                // one FeatureExtractionExecutionError.
                if (one2oneBind.Count > 1)
                {
                    Exception[] exceptions = new Exception[one2oneBind.Count];
                    bool hasException = false;

                    for (int i = 0; i < one2oneBind.Count; i++)
                    {
                        try
                        {
                            var item = one2oneBind[i];
                            if (item != null)
                            {
                                results[i] = item.Item2.Execute(item.Item1);
                            }
                        }
                        catch (Exception exc)
                        {
                            exceptions[i] = exc;
                            hasException = true;
                        }
                    }

                    if (hasException)
                        throw new FeatureExtractionExecutionError("At least one error extracting features", one2oneBind, exceptions);
                }
                else if (one2oneBind.Count == 1)
                {
                    // A single pair runs outside any try, so its exception reaches the caller as
                    // thrown, still after the finally block unlocks the source.
                    var item = one2oneBind[0];
                    if (item != null)
                    {
                        results[0] = item.Item2.Execute(item.Item1);
                    }
                }
            }
            finally
            {
                // sources was filled in the same order as configs, so index i refers to the source
                // locked for configs[i]; a failed Lock leaves only the sources locked before it.
                for (int i = 0; i < sources.Count; i++)
                {
                    configs[i].DataSrcAccessManager.Unlock(sources[i].ImageInfo);
                }
            }

            // Regrouping relies on results having the same order as the pairs. For config A with
            // two extractors and B with one, the pairs are A0, A1, B0, so results[0] and
            // results[1] go to A and results[2] to B. A config without extractors gets an empty
            // list.
            var retResults = new List<IFeatureResults>();
            int last = 0;
            foreach (var c in configs)
            {
                FeatureResults out_results = new FeatureResults(c);
                foreach (var f in c.FeaturesToBeExtracted)
                {
                    out_results.ExtractedFeatures.Add(results[last]);
                    last++;
                }
                retResults.Add(out_results);
            }

            return retResults;

        }

        public List<FeatureAccessConfigurations> Configs
        {
            get
            {
                return configs;
            }
        }
    }

    /// <summary>
    /// Carries the flattened pairs together with an exception array of the same length. Slot i
    /// holds the failure of pair i, and the slots of pairs that succeeded stay null.
    /// </summary>
    public class FeatureExtractionExecutionError : Exception
    {
        private List<Tuple<DataSrc, IFeatureExtractor>> one2oneBind;
        private Exception[] errorList;

        public FeatureExtractionExecutionError(string message, List<Tuple<DataSrc, IFeatureExtractor>> one2oneBind, Exception[] errorList)
            : base(message)
        {
            this.one2oneBind = one2oneBind;
            this.errorList = errorList;
        }

        public List<Tuple<DataSrc, IFeatureExtractor>> One2OneBind
        {
            get
            {
                return one2oneBind;
            }
        }

        public Exception[] ErrorList
        {
            get
            {
                return errorList;
            }
        }

        /// <summary>
        /// Appends each non-null inner exception, prefixed by a tab, after the base text. Without
        /// an error array it returns the base text alone.
        /// </summary>
        public override string ToString()
        {
            if (errorList != null)
            {
                StringBuilder stack = new StringBuilder();
                stack.Append(base.ToString());

                for (int i = 0; i < errorList.Length; i++)
                {
                    if (errorList[i] != null)
                    {
                        stack.Append("\t");
                        stack.Append(errorList[i].ToString());
                    }
                }
                return stack.ToString();
            }
            return base.ToString();
        }
    }
}
