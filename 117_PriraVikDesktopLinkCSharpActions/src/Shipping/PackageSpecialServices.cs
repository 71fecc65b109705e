/*
 * Groups the per-package special services, each held in a public field rather than a property. The
 * constructor gives every field a fresh default instance, so callers can set a service's options,
 * for example adding to HazMat.Items, without first creating the object.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	public class PackageSpecialServices
	{
		public SmallQuantityException SmallQuantityException;
		public NonStandardPackage NonStandardPackage;
		public SmartPostNonMachinable NonMachineable;
		public DryIce DryIce;
		public LithiumBattery LithiumBattery;
		public GroundORMD ORMD;
		public SignatureTypes SignatureType;
		public Hazardous HazMat;
		public HandlingCharge HandlingCharges;
		public PreAssignedTrackingNumber PreassignedTrackingNumber;
		public PriorityAlert PriorityAlert;

		public PackageSpecialServices()
		{
			SmallQuantityException = new SmallQuantityException();
			NonStandardPackage = new NonStandardPackage();
			NonMachineable = new SmartPostNonMachinable();
			DryIce = new DryIce();
			LithiumBattery = new LithiumBattery();
			ORMD = new GroundORMD();
			SignatureType = new SignatureTypes();
			HazMat = new Hazardous();
			HandlingCharges = new HandlingCharge();
			PreassignedTrackingNumber = new PreAssignedTrackingNumber();
			PriorityAlert = new PriorityAlert();
		}
	}
}
