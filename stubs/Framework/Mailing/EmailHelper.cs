// Stand-in for the maker's framework library: recipient list parsing.
using System;

namespace Common.Emailing
{
    public static class EmailHelper
    {
        public static string[] SplitRecipients(string recipients)
        {
            return recipients.Split(
                new[] { ';', ',' },
                StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
