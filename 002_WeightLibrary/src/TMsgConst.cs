namespace WeightLibrary
{
    /// <summary>
    /// Control characters that frame the scale protocol: STX opens a message, ETX ends a request and
    /// CR ends a reply.
    /// </summary>
    static class TMsgConst
    {
        public const char STX = (char)0x02;
        public const char ETX = (char)0x03;
        public const char CR = (char)0x0D;
    }
}
