using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class CoreTests
    {
        static Color[] Draw(string content)
        {
            using (var game = new Core.GameMain())
            {
                game.Content.RootDirectory = content;
                for (int i = 0; i < 3; i++)
                    game.RunOneFrame();
                var device = game.GraphicsDevice;
                Assert.Equal(1280, device.PresentationParameters.BackBufferWidth);
                var pixels = new Color[1280 * 720];
                device.GetBackBufferData(pixels);
                return pixels;
            }
        }

        [Fact]
        public void GameMainDrawsTheGridAndTheModel()
        {
            Color[] pixels = Draw("Content");
            // The grid's lines, and the model's diffuse colour (orange times the white light).
            Assert.Contains(pixels, p => p.R > 100 && p.G < 50 && p.B < 50);
            Assert.Contains(pixels, p => p.G > 100 && p.R < 50 && p.B < 50);
            Assert.Contains(pixels, p => p.G > 200 && p.B > 200 && p.R < 50);
            Assert.True(pixels.Count(p => p == new Color(255, 128, 0)) > 10000);
        }

        [Fact]
        public void GameMainDrawsEveryMeshOfANestedModelWhereItsBonesPutIt()
        {
            // In place of "cazador": a frame moved to x = -1, holding one square in a frame of its
            // own and another in a frame 2.5 further on.
            string content = FontTests.Mgcb("/importer:XImporter /processor:ModelProcessor \"/build:tests/data/partes.x;cazador_model\"");
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Content"), "*.xnb"))
                if (!File.Exists(Path.Combine(content, Path.GetFileName(file))))
                    File.Copy(file, Path.Combine(content, Path.GetFileName(file)));
            Color[] pixels = Draw(content);
            // On a row clear of the grid: the squares at x = -1 and 1.5, nothing at x = 0.
            Assert.Equal(new[] { true, true, false }, new[] { 380, 1150, 600 }.Select(x => pixels[300 * 1280 + x] == new Color(255, 128, 0)));
        }
    }
}
