/*
 * Creates and returns a new directory under the given path, whose relative part is one to three
 * levels of random four-digit folder names, such as '4821\1307\'.
 */
using System;
using System.IO;
using System.Text;

namespace PelviTec.Common.Utilerias
{
    public class GeneradorPathRandom
    {
        private static readonly Random random = new Random();

        public static String generar(String path)
        {
            // The combined path ends with a backslash from randomFolderStructure. CreateDirectory
            // builds all missing levels at once, and an existing folder is reused without error.
            String CURRENT_PATH = Path.Combine(path, generatePathRelativa());
            newDirectory(CURRENT_PATH);
            return CURRENT_PATH;
        }
        private static String generatePathRelativa()
        {
            return randomFolderStructure(generateRandomInteger(1, 3));
        }
        protected static string randomFolderStructure(int depth)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < depth; i++)
            {
                String part = Convert.ToString(generateRandomInteger(1000, 9999));
                sb.Append(part);
                sb.Append(@"\");
            }
            return sb.ToString();
        }
        private static int generateRandomInteger(int min, int max)
        {
            // One Random serves every call, so calls made very close together still give
            // different numbers.
            long range = (long)max - (long)min + 1;
            // NextDouble is below 1, so fraction runs from 0 to range-1 and the result spans min
            // to max inclusive: with 1 and 3, range 3 gives 1, 2 or 3. Long arithmetic keeps range
            // from overflowing for wide bounds.
            long fraction = (long)(range * random.NextDouble());
            int randomNumber = (int)(fraction + min);
            return randomNumber;
        }

        private static bool newDirectory(String path)
        {
            bool exist = true;
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                exist = false;
            }
            return exist;
        }
    }
}
