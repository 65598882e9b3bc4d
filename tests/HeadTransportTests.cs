/*
 * Runs the RS232 transport against a StandInHead: the device listed under StandInHead.RsPortName
 * must be found with CommMode 1, be selected, and answer the request with the head's serial.
 */
using RenlaTia;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// The project's transports against the head stand-in, as the programs use them.
	/// </summary>
	public class HeadTransportTests
	{
		[Fact]
		public void Rs232Io_FindsTheHeadOnTheListedPortAndReadsItsSerial()
		{
			using (StandInHead head = StandInHead.Start("1120", "rs232"))
			{
				var io = new Rs232Io(115200);
				var found = new cZEDevices();
				io.GetFoundDevices(ref found);
				cZEDevice device = found.get_ItemByUSBPath(StandInHead.RsPortName);
				Assert.NotNull(device);
				Assert.Equal(1, device.CommMode);
				Assert.True(io.SetCurrentDevice(device));
				try
				{
					// The port is closed in finally so a failed assertion does not leave it open.
					Assert.Equal("12| 44414853|ab| 112000017", io.TransmitReceive("12| 44414853|ab|500"));
				}
				finally
				{
					io.RS232_ClosePort();
				}
			}
		}
	}
}
