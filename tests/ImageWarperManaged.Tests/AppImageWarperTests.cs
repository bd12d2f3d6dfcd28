using System;
using AppObjectsAndFunctions;
using Xunit;

namespace ImageWarperManaged.Tests
{
    public class AppImageWarperTests
    {
        private const int Size = 41;
        private const int C = 20;
        private const int R = 16;
        private const int Black = unchecked((int)0xFF000000);
        private const int White = -1;

        private static int[] Picture(Func<int, int, bool> isBlack)
        {
            int[] pixels = new int[Size * Size];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = isBlack(i % Size, i / Size) ? Black : White;
            }
            return pixels;
        }

        private static AppImageWarper Warped(byte mode, int[] before, int dx)
        {
            AppImageWarper warper = new AppImageWarper(before, Size, Size);
            warper.Mode = mode;
            warper.Radius = R;
            warper.Warp(C, C, dx, 0);
            for (int i = 0; i < before.Length; i++)
            {
                int ox = i % Size - C;
                int oy = i / Size - C;
                if (ox * ox + oy * oy >= R * R)
                {
                    Assert.Equal(before[i], warper.Pixels[i]);
                }
            }
            return warper;
        }

        private static int At(AppImageWarper warper, int x, int y)
        {
            return warper.Pixels[y * Size + x];
        }

        private static int CountBlack(int[] pixels)
        {
            return Array.FindAll(pixels, p => p == Black).Length;
        }

        [Fact]
        public void TranslateDragsLeftColourRightAndKeepsOutside()
        {
            AppImageWarper warper = Warped(0, Picture((x, y) => x < C), 4);
            Assert.Equal(Black, At(warper, C, C));
            Assert.Equal(Black, At(warper, C + 1, C));
        }

        [Fact]
        public void TranslateAtTheEdgeClampsSamplesToIt()
        {
            AppImageWarper warper = new AppImageWarper(Picture((x, y) => x == 0), Size, Size);
            warper.Radius = R;
            warper.Warp(0, 0, 10, 10);
            Assert.Equal(Black, At(warper, 2, 0));
            Assert.Equal(Black, At(warper, 2, 2));
        }

        [Fact]
        public void GrowEnlargesCentralDotAndKeepsOutside()
        {
            int[] before = Picture((x, y) => Math.Abs(x - C) <= 2 && Math.Abs(y - C) <= 2);
            AppImageWarper warper = Warped(1, before, 7);
            Assert.Equal(Black, At(warper, C + 3, C));
            Assert.True(CountBlack(warper.Pixels) > CountBlack(before));
        }

        [Fact]
        public void ShrinkPullsOuterStripeInwardsAndKeepsOutside()
        {
            AppImageWarper warper = Warped(2, Picture((x, y) => x == C + 5), 7);
            Assert.Equal(Black, At(warper, C + 4, C));
            Assert.Equal(White, At(warper, C + 5, C));
        }

        private static AppImageWarper Stroked(bool enableUndoRedo, out int[] start, out int[] first)
        {
            start = Picture((x, y) => x < C);
            AppImageWarper warper = new AppImageWarper(start, Size, Size);
            warper.EnableUndoRedo = enableUndoRedo;
            warper.Radius = R;
            warper.Warp(C, C, 4, 0);
            warper.EndStroke();
            first = (int[])warper.Pixels.Clone();
            Assert.NotEqual(start, first);
            return warper;
        }

        [Fact]
        public void UndoAndRedoStepThroughTwoStrokes()
        {
            int[] start, first;
            AppImageWarper warper = Stroked(true, out start, out first);
            warper.Warp(C, C + 8, 4, 0);
            warper.EndStroke();
            int[] second = (int[])warper.Pixels.Clone();
            Assert.NotEqual(first, second);

            warper.Undo();
            Assert.Equal(first, warper.Pixels);
            warper.Undo();
            warper.Undo();
            Assert.Equal(start, warper.Pixels);
            warper.Redo();
            Assert.Equal(first, warper.Pixels);
            warper.Redo();
            warper.Redo();
            Assert.Equal(second, warper.Pixels);
        }

        [Fact]
        public void StrokeAfterUndoDropsRedoState()
        {
            int[] start, first;
            AppImageWarper warper = Stroked(true, out start, out first);
            warper.Undo();
            warper.Warp(C, C + 8, 4, 0);
            warper.EndStroke();
            int[] other = (int[])warper.Pixels.Clone();

            warper.Redo();
            Assert.Equal(other, warper.Pixels);
            warper.Undo();
            Assert.Equal(start, warper.Pixels);
        }

        [Fact]
        public void DisabledUndoRedoChangesNothing()
        {
            int[] start, first;
            AppImageWarper warper = Stroked(false, out start, out first);
            warper.Undo();
            Assert.Equal(first, warper.Pixels);
            warper.Redo();
            Assert.Equal(first, warper.Pixels);
        }
    }
}
