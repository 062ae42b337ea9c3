/*
 * Collected IDs are handed out again newest first, and only after they run out does the counter
 * continue from where it stopped (10, 11, then 12).
 */
using Xunit;

public class IDAllocerTests
{
    [Fact]
    public void CollectedIdsComeBackNewestFirstThenTheCounterGoesOn()
    {
        var ids = new IDAllocer_Int64(10);
        Assert.Equal(10, ids.AllocID());
        Assert.Equal(11, ids.AllocID());
        ids.Collect(10);
        ids.Collect(11);
        Assert.Equal(11, ids.AllocID());
        Assert.Equal(10, ids.AllocID());
        Assert.Equal(12, ids.AllocID());
    }
}
