#nullable enable
using System;

namespace BluePrismCnv.Business.BluePrism.Models
{
    /// <summary>
    /// Type of runtime exposure
    /// </summary>
    public enum StageExposureTypeEm
    {
        /// <summary>
        /// Default: No runtime data
        /// </summary>
        None = 0,
        /// <summary>
        /// runtime data time/elapsed - set by framework
        /// </summary>
        Statistic = 1,
        /// <summary>
        /// runtime data environment - settable by bluecode or vbo
        /// </summary>
        Environment = 2,
        /// <summary>
        /// runtime session data - setablle by bluecode or vbo 
        /// </summary>
        Session = 3
    }
}
