// Stand-in for the maker's framework library: an attachment as the antispam scanner sees it.
using System;

namespace Enterprise.Common.Mailing
{
    [Serializable]
    public class AntispamMessageAttachment
    {
    }
}
