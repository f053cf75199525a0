using System.Collections.Generic;
using Xunit;

public class InAppTests : SceneTest
{
	readonly List<string> answers = new List<string> ();

	[Fact]
	public void PassedCallbackGetsTheUnpaidAnswerBeforeARegisteredOne ()
	{
		Load ();
		InAppAmazon.Instance.AddCallbackForPurchace ("n_soul_1", (id, didSucceed) => answers.Add ("registered"));
		InAppAmazon.Instance.PurchaceConsumable ("n_soul_1", (id, didSucceed) => answers.Add (id + " " + didSucceed));
		Assert.Equal (new[] { "n_soul_1 False" }, answers);
		Assert.Contains ("Amazon store: n_soul_1 unpaid", Log);
	}

	[Fact]
	public void RegisteredCallbackGetsTheAnswerWhenNoneIsPassed ()
	{
		Load ();
		InAppAmazon.Instance.AddCallbackForPurchace ("n_soul_1", (id, didSucceed) => answers.Add (id + " " + didSucceed));
		InAppAmazon.Instance.PurchaceConsumable ("n_soul_1");
		Assert.Equal (new[] { "n_soul_1 False" }, answers);
	}

	[Fact]
	public void InitInAppSendsOnlyPaidTransactionsToInAppControl ()
	{
		Receiver receiver = Load ();
		InAppAmazon.Instance.InitInApp ();
		InAppAmazon.Instance.PurchaceConsumable (InAppAmazon.PURCHASE_g_2);
		Assert.Empty (receiver.messages);
		AmazonStore.answersPaid = true;
		InAppAmazon.Instance.PurchaceConsumable (InAppAmazon.PURCHASE_g_2);
		Assert.Equal (new object[] { "n_zgems_2" }, receiver.messages);
	}
}
