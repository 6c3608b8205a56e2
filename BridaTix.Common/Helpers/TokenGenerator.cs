/*
 * Produces a random token as a 32-digit hex GUID without hyphens, retrying if the empty GUID comes
 * up.
 */
using System;

namespace BridaTix.Common.Helpers
{
	public static class TokenGenerator
	{
        public static string GenerateToken()
        {
            Guid g = Guid.Empty;
            while (Guid.Empty == g)
            {
                g = Guid.NewGuid();
            }

            return g.ToString("N");
        } 
	}
}
