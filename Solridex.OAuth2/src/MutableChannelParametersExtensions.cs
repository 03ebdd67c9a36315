/*
 * Inserts a parameter only when its key is not already present; for a duplicate key it returns
 * false and changes nothing.
 */
namespace Solridex.OAuth2
{
    public static class MutableChannelParametersExtensions
    {
        public static bool TryInsertUniqueKey(this MutableChannelParameters channelParameters, string key, string value)
        {
            if (channelParameters.ContainsKey(key))
            {
                return false;
            }

            channelParameters.Insert(key, value);
            return true;
        }
    }
}
