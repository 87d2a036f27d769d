// Stands in for Fortumo's mp.MessageStatus, the billing status that mp.MpJVMBridge casts the Android side's answers to.
namespace mp
{
	public enum MessageStatus { NotBilled, Billed }
}
