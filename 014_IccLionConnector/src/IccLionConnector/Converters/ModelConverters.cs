/*
 * Converts profile records and profiling keys between the service's generated types and the shared
 * common models.
 */
using System.Collections.Generic;
using IccSyncCommonModels.Models;

namespace IccLionConnector.Converters
{
    public static class ModelConverters
    {
        /// <summary>
        /// Mapping is lazy: each profile is converted only as the caller enumerates, and its
        /// Selectors pass through ToCommonProfilingKey.
        /// </summary>
        public static IEnumerable<CommonProfile> ToCommonProfileList(this Profile[] profiles)
        {
            foreach (Profile? profile in profiles) {
                yield return new CommonProfile { IccName = profile.iccName, IccId = profile.iccId, MediumId = profile.mediumId, Revision = profile.Revision, Selectors = ToCommonProfilingKey(profile.Selectors) };
            }
        }

        public static CommonProfilingKey ToCommonProfilingKey(this ProfilingKey selectors)
        {
            // The color space is cast through its integer value, so CommonPublicIccEnum and
            // PublicIccEnum must keep matching member order; GlossEnhancer becomes Enhancer.
            return new CommonProfilingKey { ColorSpace = (CommonPublicIccEnum)(int)selectors.ColorSpace, Enhancer = selectors.GlossEnhancer, ExtraPasses = selectors.ExtraPasses, IsColorSpaceSpecified = selectors.ColorSpaceSpecified, MaximumDetail = selectors.MaximumDetail, Quality = selectors.Quality };
        }

        public static ProfilingKey ToProfilingKey(this CommonProfilingKey selectors)
        {
            // Inverse of ToCommonProfilingKey, with the same integer cast for the color space.
            return new ProfilingKey { ColorSpace = (PublicIccEnum)(int)selectors.ColorSpace, GlossEnhancer = selectors.Enhancer, ExtraPasses = selectors.ExtraPasses, ColorSpaceSpecified = selectors.IsColorSpaceSpecified, MaximumDetail = selectors.MaximumDetail, Quality = selectors.Quality };
        }
    }
}
