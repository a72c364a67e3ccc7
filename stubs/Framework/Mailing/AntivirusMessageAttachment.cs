// Stand-in for the maker's framework library: an attachment as the antivirus scanner sees it.
using System;

namespace Common.Emailing
{
    [Serializable]
    public class AntivirusMessageAttachment
    {
    }
}
