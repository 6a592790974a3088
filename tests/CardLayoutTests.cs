using UnityEngine;
using Xunit;

public class CardLayoutTests : SceneTest
{
    [Fact]
    public void Job14_CardHolderFansFourCardsAfterAQuarterSecond()
    {
        var holderObject = Make("Holder");
        var holder = holderObject.AddComponent<CardHolder>();
        holder.cardSpacing = 2;
        var cards = new Transform[4];
        for (int i = 0; i < 4; i++) cards[i] = new GameObject("Card" + i).transform;
        foreach (var card in cards) card.SetParent(holderObject.transform);
        holderObject.SetActive(true);

        EngineHost.Run(0.2f);
        Assert.Equal(Vector3.zero, cards[0].localPosition);

        EngineHost.Run(0.1f);
        float[] x = { -3, -1, 1, 3 };
        float[] y = { 20, 0, 0, 20 };
        float[] tilt = { 345, 355, 5, 15 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(new Vector3(x[i], y[i], 0), cards[i].localPosition);
            Assert.Equal(tilt[i], cards[i].localEulerAngles.z, 3);
        }
    }
}
