/*
 * Tests the start-up login form by filling in its user and password boxes, pressing OK and
 * checking DataCenter's role flags. Both flags are cleared before and after, so no other test in
 * the shared collection gains or loses a role.
 */
using System.Windows.Forms;
using elvelia.PopForm;
using Xunit;

namespace elvelia.Tests
{
    /// <summary>
    /// The start-up login (Main(0)): its OK button sets the role whose password was given.
    /// </summary>
    [Collection("program")]
    public class UserLoginTests
    {
        private readonly ProgramFixture p;
        public UserLoginTests(ProgramFixture p) { this.p = p; }

        /// <summary>Fills in the login form as a user would and presses OK.</summary>
        private static void Login(string user, string pass)
        {
            Main frm = new Main(0);
            frm.Show();
            frm.Controls["textBox1"].Text = user;
            frm.Controls["textBox2"].Text = pass;
            ((Button)frm.Controls["okBut"]).PerformClick();
            frm.Close();
        }

        [Fact]
        public void WrongPasswordSetsNoRoleAndAdminPasswordSetsAdmin()
        {
            p.Ui(() =>
            {
                // Both flags start false, so a true value afterwards can only come from the login.
                DataCenter.adminLogin = DataCenter.operatorLogin = false;
                try
                {
                    // The admin password with one extra character is wrong, so neither role may be
                    // set.
                    Login("admin", DataCenter.m_adminPassword + "x");
                    Assert.False(DataCenter.adminLogin);
                    Assert.False(DataCenter.operatorLogin);

                    Login("admin", DataCenter.m_adminPassword);
                    Assert.True(DataCenter.adminLogin);
                    Assert.False(DataCenter.operatorLogin);
                }
                finally
                {
                    // Runs even when an assert fails, so later tests never start logged in as
                    // admin.
                    DataCenter.adminLogin = DataCenter.operatorLogin = false;
                }
            });
        }
    }
}
