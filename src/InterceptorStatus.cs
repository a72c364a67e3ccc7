/*
 * Lists the statuses an interceptor can report for a message, each paired with readable text
 * through a Description attribute.
 */
using System.ComponentModel;

namespace InterceptorContext
{
    public enum InterceptorStatus
    {
        /// <summary>
        /// Members use default numbering from zero, so inserting one mid-list renumbers every later
        /// member for anything that holds these values as integers.
        /// </summary>
        [Description("protection disabled")]
        ProtectionDisabled,

        [Description("license violation")]
        LicenseViolation,

        [Description("timeout expired")]
        TimeoutExpired,

        [Description("size exceeded")]
        SizeExceeded,

        [Description("scan successful")]
        ScanSuccessful,

        [Description("fallback")]
        Fallback,

        [Description("trusted connection")]
        TrustedConnection,

        [Description("internally-submitted e-mail")]
        InternallySubmittedEmail,

        [Description("addressee white listed")]
        AddresseeWhiteListed,

        [Description("bases corrupted")]
        BasesCorrupted,

        /// <summary>
        /// The description text here is worded differently from the member name.
        /// </summary>
        [Description("white sender email list")]
        SenderAddresseeWhiteListed,

        [Description("no applicable attachment filtering rules found")]
        NoApplicableAttachmentFilteringRules,

        [Description("white ip list")]
        SenderIpWhiteListed,

        [Description("correct signature of backup released object")]
        SignaturePresent,

        [Description("sender external")]
        SenderExternal
    }
}
