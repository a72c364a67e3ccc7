// Stand-in for the maker's framework library: a mail header.
using System;

namespace Common.Emailing
{
    [Serializable]
    public class MessageHeader
    {
        public MessageHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}: {1}", Name, Value);
        }
    }
}
