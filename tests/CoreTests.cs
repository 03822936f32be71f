using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void GameMainDrawsTheGridAndTheModel()
        {
            using (var game = new Core.GameMain())
            {
                for (int i = 0; i < 3; i++)
                    game.RunOneFrame();
                var device = game.GraphicsDevice;
                Assert.Equal(1280, device.PresentationParameters.BackBufferWidth);
                var pixels = new Color[1280 * 720];
                device.GetBackBufferData(pixels);
                // The grid's lines, and the model's diffuse colour (orange times the white light).
                Assert.Contains(pixels, p => p.R > 100 && p.G < 50 && p.B < 50);
                Assert.Contains(pixels, p => p.G > 100 && p.R < 50 && p.B < 50);
                Assert.Contains(pixels, p => p.G > 200 && p.B > 200 && p.R < 50);
                Assert.True(pixels.Count(p => p == new Color(255, 128, 0)) > 10000);
            }
        }
    }
}
