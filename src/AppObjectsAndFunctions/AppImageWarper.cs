using System;
using System.Collections.Generic;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// A pure image-warp engine working on ARGB pixels (row-major, Width * Height). Each Warp call
    /// is one step of a translate, grow or shrink brush; EndStroke records undo states.
    /// </summary>
    public class AppImageWarper
    {
        private const byte ModeTranslate = 0;
        private const byte ModeGrow = 1;
        private const byte ModeShrink = 2;

        // Strength of one grow or shrink step: the scale at the centre is 1 - k (grow) or 1 + k (shrink).
        // Kept below 1/2 so that the radial mapping stays monotonic (no folding).
        private const double GrowShrinkStrength = 0.3;

        private readonly int[] pixels;
        private readonly int width;
        private readonly int height;
        private readonly List<int[]> history = new List<int[]>();
        private int historyIndex;

        /// <summary>
        /// Creates the engine on a copy of the given ARGB pixels (row-major, width * height) and
        /// records that state as the first undo state.
        /// </summary>
        public AppImageWarper(int[] pixels, int width, int height)
        {
            this.pixels = (int[])pixels.Clone();
            this.width = width;
            this.height = height;
            history.Add((int[])this.pixels.Clone());
        }

        /// <summary>
        /// The current ARGB pixels (the working array, row-major).
        /// </summary>
        public int[] Pixels
        {
            get { return pixels; }
        }

        /// <summary>
        /// The image width in pixels.
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// The image height in pixels.
        /// </summary>
        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// The warp mode: 0 translate, 1 grow, 2 shrink. Any other value makes Warp do nothing.
        /// </summary>
        public byte Mode { get; set; }

        /// <summary>
        /// The brush radius in pixels; only pixels strictly within it change.
        /// </summary>
        public int Radius { get; set; }

        /// <summary>
        /// When true, EndStroke records undo states and Undo / Redo step through them.
        /// </summary>
        public bool EnableUndoRedo { get; set; }

        /// <summary>
        /// Applies one warp step centred on (x, y). Translate drags the content by (dx, dy) with a
        /// smooth falloff to the rim; grow and shrink ignore dx and dy.
        /// </summary>
        public void Warp(int x, int y, int dx, int dy)
        {
            int radius = Radius;
            byte mode = Mode;
            if (mode != ModeTranslate && mode != ModeGrow && mode != ModeShrink)
            {
                return;
            }

            int[] source = (int[])pixels.Clone();
            long radiusSquared = (long)radius * radius;

            int minX = Math.Max(0, x - radius + 1);
            int maxX = Math.Min(width - 1, x + radius - 1);
            int minY = Math.Max(0, y - radius + 1);
            int maxY = Math.Min(height - 1, y + radius - 1);

            for (int py = minY; py <= maxY; py++)
            {
                long offsetY = py - y;
                for (int px = minX; px <= maxX; px++)
                {
                    long offsetX = px - x;
                    long distanceSquared = offsetX * offsetX + offsetY * offsetY;
                    if (distanceSquared >= radiusSquared)
                    {
                        continue;
                    }

                    double falloff = 1.0 - Math.Sqrt(distanceSquared) / radius;
                    double weight = falloff * falloff;
                    double sampleX;
                    double sampleY;

                    if (mode == ModeTranslate)
                    {
                        sampleX = px - weight * dx;
                        sampleY = py - weight * dy;
                    }
                    else
                    {
                        double scale = mode == ModeGrow
                            ? 1.0 - GrowShrinkStrength * weight
                            : 1.0 + GrowShrinkStrength * weight;
                        sampleX = x + offsetX * scale;
                        sampleY = y + offsetY * scale;
                    }

                    int sourceX = Clamp((int)Math.Floor(sampleX + 0.5), 0, width - 1);
                    int sourceY = Clamp((int)Math.Floor(sampleY + 0.5), 0, height - 1);
                    pixels[py * width + px] = source[sourceY * width + sourceX];
                }
            }
        }

        /// <summary>
        /// Ends a stroke: when EnableUndoRedo is true, drops the states ahead of the current one
        /// and records the current pixels as a new undo state.
        /// </summary>
        public void EndStroke()
        {
            if (!EnableUndoRedo)
            {
                return;
            }

            int ahead = history.Count - historyIndex - 1;
            if (ahead > 0)
            {
                history.RemoveRange(historyIndex + 1, ahead);
            }
            history.Add((int[])pixels.Clone());
            historyIndex = history.Count - 1;
        }

        /// <summary>
        /// Steps back to the previous recorded state, if any (only when EnableUndoRedo is true).
        /// </summary>
        public void Undo()
        {
            if (!EnableUndoRedo || historyIndex <= 0)
            {
                return;
            }

            historyIndex--;
            Array.Copy(history[historyIndex], pixels, pixels.Length);
        }

        /// <summary>
        /// Steps forward to the next recorded state, if any (only when EnableUndoRedo is true).
        /// </summary>
        public void Redo()
        {
            if (!EnableUndoRedo || historyIndex >= history.Count - 1)
            {
                return;
            }

            historyIndex++;
            Array.Copy(history[historyIndex], pixels, pixels.Length);
        }

        private static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }
    }
}
