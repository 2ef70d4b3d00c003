// Stand-in for the Open.NAT library's Open.Nat namespace, which the game imports without using a type of it: its NatDiscoverer, which finds no router here.
namespace Open.Nat
{
	public class NatDiscoverer
	{
	}
}
