/*
 * Tests the font content pipeline from both ends. One test builds through the MGCB command line
 * and loads the result through a ContentManager; the other calls the importer directly on a
 * malformed file. Mgcb runs from the solution folder, builds into a fresh temporary folder on each
 * call, and fails the test on a non-zero exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests
{
    public class FontTests
    {
        static string Root()
        {
            string dir = AppContext.BaseDirectory;
            // Walks up from the test binaries to the first folder holding Program.sln; if none is
            // found, the directory becomes null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "Program.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Runs MGCB in the checkout with these arguments and returns the folder it built into.
        /// </summary>
        internal static string Mgcb(string arguments)
        {
            string output = Path.Combine(Path.GetTempPath(), "mgcb-" + Guid.NewGuid());
            var mgcb = Process.Start(new ProcessStartInfo("dotnet",
                $"mgcb /outputDir:{output} /intermediateDir:{output}/obj " + arguments)
            { WorkingDirectory = Root() });
            // Waits without a timeout, so a hung build hangs the test.
            mgcb.WaitForExit();
            Assert.Equal(0, mgcb.ExitCode);
            return output;
        }

        [Fact]
        public void MgcbBuildsTheExampleIntoAFuenteThatContentManagerLoads()
        {
            // The README's command, with the output put aside.
            string output = Mgcb("/reference:FontContentPipelineExtension/bin/FontContentPipelineExtension.dll " +
                "/importer:FontContentImporter /processor:FontContentProcessor " +
                "\"/build:FontContentPipelineExtension/ejemplo.fpr;ejemplo\"");

            using (var game = new Microsoft.Xna.Framework.Game())
            {
                new GraphicsDeviceManager(game);
                game.Content.RootDirectory = output;
                // The asset name is the part after the semicolon in /build.
                FontContent.Fuente fuente = game.Content.Load<FontContent.Fuente>("ejemplo");
                // minChar 65 to maxChar 67 gives three letters, and letter 2 starts at x 15, right
                // where letter 1 (x 8, width 7) ends.
                Assert.Equal(65, fuente.minChar);
                Assert.Equal(67, fuente.maxChar);
                Assert.Equal(3, fuente.letras.Length);
                Assert.Equal(new[] { 8, 0, 7, 12 }, new[] { fuente.letras[1].x, fuente.letras[1].y, fuente.letras[1].w, fuente.letras[1].h });
                Assert.Equal(new[] { 15, 0, 9, 12 }, new[] { fuente.letras[2].x, fuente.letras[2].y, fuente.letras[2].w, fuente.letras[2].h });
            }
        }

        [Fact]
        public void ImporterRefusesAHeaderWithoutItsLabel()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "[Letras=1]\n[maxChar=65]\n[minChar=65]\nA,0,0,8,12\n");
            var error = Assert.Throws<Exception>(() => new FontContentPipelineExtension.FontContentImporter().Import(file, null));
            Assert.Equal("Etiqueta minChar no encontrada.", error.Message);
        }
    }
}
