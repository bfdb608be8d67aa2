/*
 * Parses the driver-card application identification record, added by EF0501Node when the card type
 * it read is a driver card, and keeps the record's text form as the node message.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader.DBAdapter;

namespace DradeVik.Tplus.Reader.BufferStructure
{
	public class DriverCardApplicationIdentificationNode:BsNode
	{
		
		DriverCardApplicationIdentification driverCardApplicationIdentification;

		
		public DriverCardApplicationIdentification DriverCardApplicationIdentificationVal
		{
			get
			{
				return driverCardApplicationIdentification;
			}
		}

		
		protected override void  ValidateDetails()
		{
			Text="DriverCardApplicationIdentification";
			driverCardApplicationIdentification=new DriverCardApplicationIdentification(this);
			msg=driverCardApplicationIdentification.ToString();
		}
	}
}
