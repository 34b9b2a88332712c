/*
 * Shows a colored triangle with Direct3D that spins in the window and can be moved by menu or
 * keys. InitializeGraphics builds the device, camera, projection and a three-vertex buffer, then
 * starts a 20 ms timer. Each tick sets a new Z rotation as the world matrix and invalidates the
 * form, so OnPaint calls Render. The move methods shift all three corners in the shared vertices
 * array, recopy it into the vertex buffer and repaint. Render needs the device and buffer, so
 * InitializeGraphics must run before the first paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsMobile.DirectX.Direct3D;

namespace PlayWithYourFriends
{
	public class GameForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem doneMenuItem;
        private System.Windows.Forms.MenuItem moveMenuItem;
        private System.Windows.Forms.MenuItem leftMenuItem;
        private System.Windows.Forms.MenuItem rightMenuItem;
        private System.Windows.Forms.MenuItem upMenuItem;
        private System.Windows.Forms.MenuItem downMenuItem;
        private System.Windows.Forms.MenuItem towardsMenuItem;
        private System.Windows.Forms.MenuItem awayMenuItem;
        private System.Windows.Forms.Timer timer1;
        private Device device;
        private VertexBuffer vertBuffer;
        /// <summary>
        /// Local copy of the triangle's corners; every move edits this array and then recopies it
        /// into vertBuffer, so the two stay in step.
        /// </summary>
        private CustomVertex.PositionColored[] vertices;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.doneMenuItem = new System.Windows.Forms.MenuItem();
            this.moveMenuItem = new System.Windows.Forms.MenuItem();
            this.leftMenuItem = new System.Windows.Forms.MenuItem();
            this.rightMenuItem = new System.Windows.Forms.MenuItem();
            this.upMenuItem = new System.Windows.Forms.MenuItem();
            this.downMenuItem = new System.Windows.Forms.MenuItem();
            this.towardsMenuItem = new System.Windows.Forms.MenuItem();
            this.awayMenuItem = new System.Windows.Forms.MenuItem();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.doneMenuItem);
            this.mainMenu1.MenuItems.Add(this.moveMenuItem);
            // 
            // doneMenuItem
            // 
            this.doneMenuItem.Text = "Done";
            this.doneMenuItem.Click += new System.EventHandler(this.doneMenuItem_Click);
            // 
            // moveMenuItem
            // 
            this.moveMenuItem.MenuItems.Add(this.leftMenuItem);
            this.moveMenuItem.MenuItems.Add(this.rightMenuItem);
            this.moveMenuItem.MenuItems.Add(this.upMenuItem);
            this.moveMenuItem.MenuItems.Add(this.downMenuItem);
            this.moveMenuItem.MenuItems.Add(this.towardsMenuItem);
            this.moveMenuItem.MenuItems.Add(this.awayMenuItem);
            this.moveMenuItem.Text = "Move";
            // 
            // leftMenuItem
            // 
            this.leftMenuItem.Text = "Left";
            this.leftMenuItem.Click += new System.EventHandler(this.leftMenuItem_Click);
            // 
            // rightMenuItem
            // 
            this.rightMenuItem.Text = "Right";
            this.rightMenuItem.Click += new System.EventHandler(this.rightMenuItem_Click);
            // 
            // upMenuItem
            // 
            this.upMenuItem.Text = "Up";
            this.upMenuItem.Click += new System.EventHandler(this.upMenuItem_Click);
            // 
            // downMenuItem
            // 
            this.downMenuItem.Text = "Down";
            this.downMenuItem.Click += new System.EventHandler(this.downMenuItem_Click);
            // 
            // towardsMenuItem
            // 
            this.towardsMenuItem.Text = "Towards";
            this.towardsMenuItem.Click += new System.EventHandler(this.towardsMenuItem_Click);
            // 
            // awayMenuItem
            // 
            this.awayMenuItem.Text = "Away";
            this.awayMenuItem.Click += new System.EventHandler(this.awayMenuItem_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // GameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 266);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "GameForm";
            this.Text = "Play With Your Friends";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GameForm_KeyDown);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Distance each move adds to or subtracts from every corner on one axis.
		/// </summary>
		private float step = 0.2f;
		private float rotateAngle = 0.0f;
        /// <summary>
        /// Radians added per timer tick: 0.02 every 20 ms is about 1 radian per second, so a full
        /// turn takes about 314 ticks, roughly 6.3 seconds.
        /// </summary>
        private float rotateStep = 0.02f;
		
		public GameForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void InitializeGraphics()
		{
            PresentParameters pp = new PresentParameters();
            pp.Windowed = true;
            pp.SwapEffect = SwapEffect.Discard;
            // The device draws into this form, windowed, and discards old back buffer contents on
            // each Present.
            device = new Device(0, DeviceType.Default, this, CreateFlags.None, pp);
			// With lighting off, each vertex shows its own color unchanged.
			device.RenderState.Lighting = false;
            // Camera sits at z = -5 looking at the origin with +Y up, so the triangle at z = 0 is
            // 5 units away.
            device.Transform.View = Microsoft.WindowsMobile.DirectX.Matrix.LookAtLH(
                new Microsoft.WindowsMobile.DirectX.Vector3(0.0f, 0.0f, -5.0f),
                new Microsoft.WindowsMobile.DirectX.Vector3(0.0f, 0.0f, 0.0f),
                new Microsoft.WindowsMobile.DirectX.Vector3(0.0f, 1.0f, 0.0f));
            // A 45 degree field of view using the form's aspect ratio; only points between 1 and
            // 100 units from the camera are drawn.
            device.Transform.Projection = Microsoft.WindowsMobile.DirectX.Matrix.PerspectiveFovLH(
                (float)System.Math.PI / 4.0f,
                (float)Width / Height, 1f, 100f);

            // Top corner red, bottom right green, bottom left blue, all on the z = 0 plane.
            vertices = new CustomVertex.PositionColored[3];
            vertices[0].X = 0.0f;
            vertices[0].Y = 1.0f;
            vertices[0].Z = 0.0f;
            vertices[0].Color = Color.Red.ToArgb();
            
            vertices[1].X = 1.0f;
            vertices[1].Y = -1.0f;
            vertices[1].Z = 0.0f;
            vertices[1].Color = Color.Green.ToArgb();
            
            vertices[2].X = -1.0f;
            vertices[2].Y = -1.0f;
            vertices[2].Z = 0.0f;
            vertices[2].Color = Color.Blue.ToArgb();

            // A dynamic buffer in system memory sized for exactly three vertices, so it can be
            // refilled after each move.
            vertBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored), 3,
                device, Usage.Dynamic, CustomVertex.PositionColored.Format,
                Pool.SystemMemory);
            vertBuffer.SetData(vertices, 0, LockFlags.None);

            timer1.Enabled = true;
		}

		/// <summary>
		/// Left empty so the form does not erase its background before Render draws the frame.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
				
		protected override void OnPaint(PaintEventArgs e)
		{
			Render();
		}

        private void Render()
        {
            // Only the color target is cleared to white; no depth buffer is cleared.
            device.Clear(ClearFlags.Target, Color.White, 1.0f, 0);
            device.BeginScene();

            device.SetStreamSource(0, vertBuffer, 0);

            // Draws one triangle from the first three vertices of stream 0.
            device.DrawPrimitives(PrimitiveType.TriangleList, 0, 1);
            
            device.EndScene();
            
            device.Present();
        }

		private void doneMenuItem_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

        /// <summary>
        /// Shows the first corner's position in the title, for example "X:0.2 Y:1 Z:0" after one
        /// Right, then uploads the edited array and asks for a repaint.
        /// </summary>
        private void updateTriangle()
        {
            Text = "X:" + vertices[0].X + " " + "Y:" + vertices[0].Y + " " + "Z:" + vertices[0].Z;
            vertBuffer.SetData(vertices, 0, LockFlags.None);
            
            this.Invalidate();
        }

        private void moveLeft()
        {
            vertices[0].X -= step;
            vertices[1].X -= step;
            vertices[2].X -= step;
            updateTriangle();
        }

        private void moveRight()
        {
            vertices[0].X += step;
            vertices[1].X += step;
            vertices[2].X += step;
            updateTriangle();
        }

        private void moveUp()
        {
            vertices[0].Y += step;
            vertices[1].Y += step;
            vertices[2].Y += step;
            updateTriangle();
        }

        private void moveDown()
        {
            vertices[0].Y -= step;
            vertices[1].Y -= step;
            vertices[2].Y -= step;
            updateTriangle();
        }

        private void moveTowards()
        {
            // Smaller Z brings the triangle closer to the camera at z = -5; after about 20 presses
            // from z = 0 it reaches z = -4, where the near plane is.
            vertices[0].Z -= step;
            vertices[1].Z -= step;
            vertices[2].Z -= step;
            updateTriangle();
        }

        private void moveAway()
        {
            vertices[0].Z += step;
            vertices[1].Z += step;
            vertices[2].Z += step;
            updateTriangle();
        }

        private void redrawScene()
        {
            // Rotation is applied about the world Z axis through the origin, so a triangle moved
            // off center circles the origin instead of spinning in place. The current angle is
            // used before it grows, so the first frame shows no rotation.
            device.Transform.World = Microsoft.WindowsMobile.DirectX.Matrix.RotationZ(rotateAngle);
            
            rotateAngle += rotateStep;

            this.Invalidate();
        }

        private void leftMenuItem_Click(object sender, System.EventArgs e)
        {
            moveLeft();
        }

        private void rightMenuItem_Click(object sender, System.EventArgs e)
        {
            moveRight();
        }

        private void upMenuItem_Click(object sender, System.EventArgs e)
        {
            moveUp();
        }

        private void downMenuItem_Click(object sender, System.EventArgs e)
        {
            moveDown();
        }

        private void towardsMenuItem_Click(object sender, System.EventArgs e)
        {
            moveTowards();
        }

        private void awayMenuItem_Click(object sender, System.EventArgs e)
        {
            moveAway();
        }

        /// <summary>
        /// KeyPreview lets the form see keys first; Return moves the triangle towards the camera,
        /// while Away has no key and is only on the menu.
        /// </summary>
        private void GameForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up) { moveUp(); }
            if (e.KeyCode == Keys.Down) { moveDown(); }
            if (e.KeyCode == Keys.Left) { moveLeft();  }
            if (e.KeyCode == Keys.Right) { moveRight(); }
            if (e.KeyCode == Keys.Return) { moveTowards(); }
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            redrawScene();
        }

	}
}
