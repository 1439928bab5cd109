using Xunit;

//游戏状态是静态的，测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BoardTests
{
	[Fact]
	public void NewBoardLetsAFistPieceOnlyToTheKnightsCellsInsideTheWalls()
	{
		BoardStatus board = new BoardStatus();
		Assert.Equal(12, board.GetHP(1));
		Assert.Equal(12, board.GetHP(2));
		Assert.Equal(1, board.currentTurnPlayer);

		board.currentPlayingState = PlayingState.choosed;
		board.choosedX = 3;
		board.choosedY = 2;
		board.CheckCanMoveHere();

		for (int x = 1; x <= 8; x++)
		{
			for (int y = 1; y <= 8; y++)
			{
				Assert.Equal((x == 2 || x == 4) && y == 4, board.canMoveHere[x - 1, y - 1]);
			}
		}
	}
}
