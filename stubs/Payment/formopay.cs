// Stand-in for the Mopay payment provider's order-id helper (outside code, not shipped with the
// scripts): builds the order id of the Mopay payment path. This plain stand-in returns its argument.
public class formopay
{
	static formopay s_instance;
	public static formopay Singleton() { return s_instance ?? (s_instance = new formopay()); }
	public string change(string id) { return id; }
}
