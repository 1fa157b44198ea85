/// <summary>
/// Random racer names (a surname and a one- or two-character given name) for the contest
/// opponents, used through NameGenerator.NameHelper.
/// </summary>
public class NameGenerator
{
    public class NameHelper
    {
        private static readonly string[] s_Surnames = { "李", "王", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "林", "孙" };
        private static readonly string[] s_Given = { "飞", "风", "龙", "雪", "晨", "宇", "涛", "婷", "杰", "云", "峰", "琳", "浩", "月" };

        /// <summary>
        /// pCount different names; a null pRandom uses a new one.
        /// </summary>
        public static string[] GetNames(System.Random pRandom, int pCount)
        {
            System.Random random = pRandom ?? new System.Random();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            while (names.Count < pCount)
            {
                string name = s_Surnames[random.Next(s_Surnames.Length)] + s_Given[random.Next(s_Given.Length)];
                if (random.Next(2) == 0)
                {
                    name += s_Given[random.Next(s_Given.Length)];
                }
                if (!names.Contains(name))
                {
                    names.Add(name);
                }
            }
            return names.ToArray();
        }
    }
}
