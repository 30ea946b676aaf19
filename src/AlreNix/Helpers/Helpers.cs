using System;
using System.Collections.Generic;

namespace AlreNix.Helpers
{
    /// <summary>
    /// A list item: shows its text, carries its value
    /// </summary>
    public class ItObj
    {
        protected string _text;
        protected int _value;

        public string Text
        {
            get
            {
                return _text;
            }
        }

        public int Value
        {
            get
            {
                return _value;
            }
        }

        public ItObj(string text, int value)
        {
            _text = text;
            _value = value;
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public class MathHelper
    {
        public static double Distance(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1) + (z2 - z1) * (z2 - z1));
        }
    }

    public class ObjectHelper
    {
        private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
        {
            { 4, "chalk line" }, { 5, "chalk line 2" }, { 6, "chalk ahead" }, { 7, "chalk ahead 2" }, { 8, "chalk left" }, { 9, "chalk left 2" }, { 10, "chalk left 3" },
            { 11, "chalk right" }, { 12, "chalk right 2" }, { 13, "chalk right 3" },
            { 20, "red cone" }, { 21, "red cone 2" }, { 22, "red cone 3" }, { 23, "blue cone" }, { 24, "blue cone 2" }, { 25, "green cone" }, { 26, "green cone 2" },
            { 27, "orange cone" }, { 28, "white cone" }, { 29, "yellow cone" }, { 30, "yellow cone 2" },
            { 40, "red pointer cone" }, { 41, "blue pointer cone" }, { 42, "green pointer cone" }, { 43, "yellow pointer cone" },
            { 48, "tyre" }, { 49, "tyre stack of 2" }, { 50, "tyre stack of 3" }, { 51, "tyre stack of 4" },
            { 52, "big tyre" }, { 53, "big tyre stack of 2" }, { 54, "big tyre stack of 3" }, { 55, "big tyre stack of 4" },
            { 64, "curve left marker" }, { 65, "curve right marker" }, { 66, "left marker" }, { 67, "right marker" }, { 68, "hard left marker" }, { 69, "hard right marker" },
            { 70, "left-right marker" }, { 71, "right-left marker" }, { 72, "s-bend left marker" }, { 73, "s-bend right marker" },
            { 74, "s-bend 2 left marker" }, { 75, "s-bend 2 right marker" }, { 76, "u-turn left marker" }, { 77, "u-turn right marker" },
            { 84, "25 m distance marker" }, { 85, "50 m distance marker" }, { 86, "75 m distance marker" }, { 87, "100 m distance marker" },
            { 88, "125 m distance marker" }, { 89, "150 m distance marker" }, { 90, "200 m distance marker" }, { 91, "250 m distance marker" },
            { 96, "armco 1" }, { 97, "armco 3" }, { 98, "armco 5" },
            { 104, "long barrier" }, { 105, "red barrier" }, { 106, "white barrier" },
            { 112, "banner 1" }, { 113, "banner 2" }, { 120, "ramp 1" }, { 121, "ramp 2" }, { 128, "speed hump 10 m" }, { 129, "speed hump 6 m" },
            { 136, "green post" }, { 137, "orange post" }, { 138, "red post" }, { 139, "white post" },
            { 144, "bale" }, { 148, "railing" }, { 149, "start lights" },
            { 160, "keep left sign" }, { 161, "keep right sign" }, { 168, "speed sign 80" }, { 169, "speed sign 50" },
            { 172, "concrete slab" }, { 173, "concrete ramp" }, { 174, "concrete wall" }, { 175, "concrete pillar" },
            { 176, "concrete slab wall" }, { 177, "concrete ramp wall" }, { 178, "concrete short slab wall" }, { 179, "concrete wedge" },
            { 184, "start position" }, { 185, "pit start point" }, { 186, "pit stop box" },
            { 252, "InSim checkpoint" }, { 253, "InSim area" }, { 254, "marshal" }, { 255, "route checker" },
        };

        public static string GetObjName(int index)
        {
            string name;
            return Names.TryGetValue(index, out name) ? name : "unknown object (" + index + ")";
        }
    }
}
