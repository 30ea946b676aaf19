/*
 * Declares the clsMaterials class, which has no fields or methods.
 */
using InSimDotNet.Packets;

namespace AlreNix
{
	class clsMaterials
	{
	}
}
