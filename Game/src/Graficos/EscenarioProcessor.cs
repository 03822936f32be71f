/*
 * Draws the arena for both players: a lower and an upper plane that share one floor texture. Both
 * are rendered into each player's viewport and turned with that player's board rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game.Graficos
{
    public class EscenarioProcessor : AbstractProcessor
    {
        private GameScene Main;
        private Plano planoSup;
        private Plano planoInf;

        public EscenarioProcessor(DefaultScene game)
            : base(game)
        {
            // The as cast yields null for any other scene type, so this processor needs a
            // GameScene.
            Main = game as GameScene;
        }
        public override void Initialize()
        {
        }
        public override void LoadContent()
        {
            planoSup = new Plano(GraphicsDevice, Recursos.suelo);
            planoInf = new Plano(GraphicsDevice, Recursos.suelo);
        }
        public override void UnloadContent()
        {
        }
        public override void Update(GameTime gameTime)
        {
        }
        public override void Draw(GameTime gameTime)
        {
            
            // PlayerIndex.One and PlayerIndex.Two give indices 0 and 1.
            for (PlayerIndex player = 0; player <= PlayerIndex.Two; player++)
            {
                // Plano is built in the XY plane, so the minus quarter-turn about X lays it flat
                // before the board rotation is applied. The upper copy is then lifted 12 units.
                planoInf.Draw(Main.camara, Main.vistas[(int)player], Matrix.CreateRotationX(-MathHelper.PiOver2) * Matrix.CreateRotationY(Main.matrices[(int)player].rotacion));
                planoSup.Draw(Main.camara, Main.vistas[(int)player], Matrix.CreateRotationX(-MathHelper.PiOver2) * Matrix.CreateRotationY(Main.matrices[(int)player].rotacion) * Matrix.CreateTranslation(0, 12, 0));
            }
        }
    }
}
