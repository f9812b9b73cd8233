/*
 * Tells, case-insensitively, whether a user-agent text looks mobile; null gives false.
 */
using System.Text.RegularExpressions;

namespace Obsalin
{
    public static class AgentHelper
    {
        public static bool IsMobile(string agent)
        {
            return Regex.IsMatch(agent ?? "", "Mobile|Android|iPhone", RegexOptions.IgnoreCase);
        }
    }
}
