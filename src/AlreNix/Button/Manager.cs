/*
 * Declares Click, which takes button, user, request and connection numbers and has an empty body.
 */
using System.Timers;

using AlreNix.Button;

namespace AlreNix.Button
{
    class Manager
    {
		public static void Click(uint Button, uint User, uint Request, uint Connection)
		{
		}
    }
}
