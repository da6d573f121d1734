/*
 * Polls the clipboard once a second, checking its text against a stored sequence with a running
 * XOR, and prints each rejected value until a match ends the loop.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace ClippyReturns
{
    class Program
    {
        /// <summary>
        /// Accepts the input only if each stored value equals the XOR of all input characters up to
        /// that position, returning false at the first mismatch.
        /// </summary>
        static bool CheckFlag(string flag)
        {
            int[] enctext = { 65, 53, 125, 28, 127,
                                 20, 87, 3, 69, 62,
                                 73, 121, 14, 81, 50,
                                 94, 111, 31, 111, 22,
                                 73, 61, 9, 124, 27,
                                 115, 68, 27, 110, 49,
                                 85, 101, 17, 78, 32,
                                 19, 103, 56, 75, 59,
                                 66, 115, 29, 122, 7 };
            // The length test short-circuits first, so an empty string is rejected without
            // indexing flag[0].
            if (flag.Length != enctext.Length || flag[0] != enctext[0])
            {
                return false;
            }
            int[] encBuffer = new int[flag.Length];
            encBuffer[0] = flag[0];
            for (int i = 0; i < flag.Length - 1; i++)
            {
                // encBuffer[i] holds the running XOR, so a running value 5 and next character 3
                // require stored 6.
                if (enctext[i + 1] != (encBuffer[i] ^ flag[i + 1]))
                {
                    return false;
                }
                encBuffer[i + 1] = encBuffer[i] ^ flag[i + 1];
            }
            return true;
        }
        /// <summary>
        /// Windows Forms clipboard access requires a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("Hello!");
            Console.WriteLine("I am the new Clippy, let me help you by checking your flag for you!");
            while (!CheckFlag(Clipboard.GetText(TextDataFormat.Text)))
            {
                // This is a fresh clipboard read, so it may differ from the text just checked.
                Console.WriteLine("Wrong Flag: " + Clipboard.GetText(TextDataFormat.Text));
                Thread.Sleep(1000);
            }
            Console.WriteLine("Congrats!! You got the flag: " + Clipboard.GetText(TextDataFormat.Text));
        }
    }
}
