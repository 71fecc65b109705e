/*
 * Turns a completed web-services shipment result into label and document files, base64 image
 * buffers on the reply, and print calls, and maps shipment deletes in both directions. Each
 * Populate helper walks one part of the completed detail and writes the first image part of each
 * item to a file whose name starts with the ship date as MMddyy plus a tracking number. It then
 * appends the same bytes as base64 to shipmentReply.LabelBuffers and passes the file path to the
 * Ship's PrintLabel or PrintReport. The file is always written before that path is handed on. The
 * two delete mappers use the same rule for the tracking number: the master number when present,
 * otherwise the plain one.
 */
using Unity;
using System;
using System.IO;
using System.Linq;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using ShipmentStatus = PriraVik.BusinessObjects.Shipping.ShipmentStatus;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
	public partial class ShipmentConversion
	{

		#region Helper Methods

		/// <summary>
		/// For each completed package that carries a COD return detail, this saves the return label
		/// under LabelsPath, adds it to the reply buffers and asks the Ship to print it; packages
		/// without one are skipped.
		/// </summary>
		private static void PopulatePackageCODReturns( object sender, Shipment shipment, Printer printer, WebShip.CompletedShipmentDetail shipmentDetail, ref ShipmentReply shipmentReply )
		{
			if( shipmentDetail.CompletedPackageDetails != null )
			{
				foreach( WebShip.CompletedPackageDetail completedPackageDetail in shipmentDetail.CompletedPackageDetails )
				{
					if( completedPackageDetail.CodReturnDetail != null )
					{
						// Each package uses its own first tracking id, so every COD return file
						// gets a different name.
						string codReturnFileNameNoExt = shipment.ShipDate.ToString( "MMddyy" ) + completedPackageDetail.TrackingIds[ 0 ].TrackingNumber;
						string codReturnFileName = Path.Combine( Paths.LabelsPath, codReturnFileNameNoExt + "-COD_Return." );
						// The extension comes from the package's main Label.ImageType, while the
						// bytes written come from the COD return label.
						codReturnFileName += completedPackageDetail.Label.ImageType.ToString();

						// FileMode.Create replaces any existing file with the same name.
						FileStream msdFile = new FileStream( codReturnFileName, FileMode.Create );
						msdFile.Write( completedPackageDetail.CodReturnDetail.Label.Parts[ 0 ].Image, 0, completedPackageDetail.CodReturnDetail.Label.Parts[ 0 ].Image.Length );
						msdFile.Close();
						// The reply carries the image itself as base64, separately from the file
						// written above.
						var printImage = Convert.ToBase64String(completedPackageDetail.CodReturnDetail.Label.Parts[0].Image);
						shipmentReply.LabelBuffers.Add( printImage );

						//If it gets here, we need to save the label to the file path. Which we have above.
						if( sender.GetType() == typeof( Ship ) ) { ( ( Ship )sender ).PrintLabel( shipment, shipmentReply, codReturnFileName ); }
					}
				}
			}
		}


		/// <summary>
		/// Saves each associated shipment label that is present, using the same file, buffer and
		/// print steps as the COD return helper.
		/// </summary>
		private static void PopulateAssociatedShipments( object sender, Shipment shipment, Printer printer, WebShip.CompletedShipmentDetail shipmentDetail, ref ShipmentReply shipmentReply )
		{
			if( shipmentDetail.AssociatedShipments != null )
			{
				foreach( WebShip.AssociatedShipmentDetail completedAssociatedShipment in shipmentDetail.AssociatedShipments )
				{
					if( completedAssociatedShipment.Label != null )
					{
						// The name uses the first completed package's tracking number plus the
						// associated shipment type, so CompletedPackageDetails must hold at least
						// one entry. Two associated labels of the same type and image type map to
						// one file name, and the second replaces the first.
						string associatedShipmentFileNameNoExt = shipment.ShipDate.ToString( "MMddyy" ) + shipmentDetail.CompletedPackageDetails[ 0 ].TrackingIds[ 0 ].TrackingNumber;
						string associatedShipmentFileName = Path.Combine( Paths.LabelsPath, associatedShipmentFileNameNoExt + "-" + completedAssociatedShipment.Type.ToString() + "." );
						associatedShipmentFileName += completedAssociatedShipment.Label.ImageType.ToString();

						FileStream msdFile = new FileStream( associatedShipmentFileName, FileMode.Create );
						msdFile.Write( completedAssociatedShipment.Label.Parts[0].Image, 0, completedAssociatedShipment.Label.Parts[0].Image.Length );
						msdFile.Close();
						var printImage = Convert.ToBase64String(completedAssociatedShipment.Label.Parts[0].Image);
						shipmentReply.LabelBuffers.Add( printImage );

						//If it gets here, we need to save the label to the file path. Which we have above.
						if( sender.GetType() == typeof( Ship ) ) { ( ( Ship )sender ).PrintLabel( shipment, shipmentReply, associatedShipmentFileName ); }
					}
				}
			}
		}

		/// <summary>
		/// Casts sender to Ship here without checking, so a sender of any other type throws before
		/// any document is handled. This also sets the shared static _ProfileService.
		/// </summary>
		private static void PopulateShipmentDocuments( object sender, Shipment shipment, Printer printer, WebShip.CompletedShipmentDetail shipmentDetail, ref ShipmentReply shipmentReply )
		{
			_ProfileService = ( ( Ship )sender ).Container.Resolve< IProfileSettingsService >();

			// These three values are declared outside the loop, so they carry over between
			// documents. A document type not listed in the switch reuses the copy count of the
			// document before it, starting at 1.
			string printerName = "";
			PrintSaveType saveType = PrintSaveType.Print;
			int numberOfCopies = 1;

			if( shipmentDetail.ShipmentDocuments != null )
			{
				foreach( WebShip.ShippingDocument sDoc in shipmentDetail.ShipmentDocuments )
				{
					if( sDoc.Parts != null )
					{
						// only print the Shipment Document if the user indicated they wanted the Shipment Document created.
						switch( sDoc.Type )
						{
							// Customs documents are skipped with continue unless the user
							// requested them; their copy count is read from a profile integer.
							case WebShip.ReturnedShippingDocumentType.COMMERCIAL_INVOICE:
								if( !shipment.International.RequestedDocuments.CommercialInvoice ) continue;
								numberOfCopies = _ProfileService.ProfileGetInt( "NumCopiesCustomsDoc-3F4D1529C-8E64-7F8C" );
								break;
							case WebShip.ReturnedShippingDocumentType.PRO_FORMA_INVOICE:
								if( !shipment.International.RequestedDocuments.ProformaInvoice ) continue;
								numberOfCopies = _ProfileService.ProfileGetInt( "NumCopiesCustomsDoc-3F4D1529C-8E64-7F8C" );
								break;
							case WebShip.ReturnedShippingDocumentType.CERTIFICATE_OF_ORIGIN:
								if( !shipment.International.RequestedDocuments.CertificateOfOrigin ) continue;
								numberOfCopies = _ProfileService.ProfileGetInt( "NumCopiesCustomsDoc-3F4D1529C-8E64-7F8C" );
								break;
							// The freight address label's copy count comes from LTL settings and
							// is not raised to 1 below, so a count of zero stays zero.
							case WebShip.ReturnedShippingDocumentType.FREIGHT_ADDRESS_LABEL:
								numberOfCopies = (int)shipment.LTL.SpecialServices.AddressLabel.NumberOfCopies;
								break;
							case WebShip.ReturnedShippingDocumentType.PRIRAVIK_FREIGHT_STRAIGHT_BILL_OF_LADING:
								numberOfCopies = shipment.LTL.BOLNumberOfCopies ;
								break;
						}

						// Let's atleast print 1 copy of the document.
						if (sDoc.Type != WebShip.ReturnedShippingDocumentType.FREIGHT_ADDRESS_LABEL && numberOfCopies < 1) numberOfCopies = 1;
						
						// Picks the file location and the printer settings: LTL shipments first,
						// then hazardous materials, then the default report printer. The LTL and
						// hazmat branches name files by the master tracking number, and the
						// default branch uses the first package's tracking number.
						string sdFileNameNoExt = "";
						if( shipment.LTL.IsEnabled )
						{
							if( sDoc.Type == WebShip.ReturnedShippingDocumentType.FREIGHT_ADDRESS_LABEL)
							{
								// The freight address label goes under LabelsPath with no type
								// suffix, and its extension comes from GetLabelFileExtension for
								// the label printer type.
								sdFileNameNoExt = Path.Combine( Paths.LabelsPath, shipment.ShipDate.ToString( "MMddyy" ) + shipmentDetail.MasterTrackingId.TrackingNumber );
								sdFileNameNoExt += GetLabelFileExtension( printer.LabelPrinter.LabelType );
								printerName = printer.LabelPrinter.LocalSaveFilePath;
								saveType = printer.LabelPrinter.PrintOrSaveType;
							}
							else
							{
								sdFileNameNoExt = Path.Combine( Paths.DocumentPath, shipment.ShipDate.ToString( "MMddyy" ) + shipmentDetail.MasterTrackingId.TrackingNumber + "-" + sDoc.Type.ToString() + "." );
								sdFileNameNoExt += sDoc.ImageType.ToString();
								printerName = printer.BOLPrinter.SaveFilePath;
								saveType = printer.BOLPrinter.PrintOrSaveType;
							}
						}
						else if( ( ( SpecialServicesBaseObject )shipment.SpecialService.HazardousMaterials ).IsEnabled )
						{
							// Applies only when LTL is off and hazardous materials are enabled.
							sdFileNameNoExt = Path.Combine( Paths.DocumentPath, shipment.ShipDate.ToString( "MMddyy" ) + shipmentDetail.MasterTrackingId.TrackingNumber + "-" + sDoc.Type.ToString() + "." );
							sdFileNameNoExt += sDoc.ImageType.ToString();
							printerName = printer.DGHazReportPrinter.SaveFilePath;
							saveType = printer.DGHazReportPrinter.PrintOrSaveType;
						}
						else
						{
							sdFileNameNoExt = Path.Combine( Paths.DocumentPath, shipment.ShipDate.ToString( "MMddyy" ) + shipmentDetail.CompletedPackageDetails[ 0 ].TrackingIds[0].TrackingNumber + "-" + sDoc.Type.ToString() + "." );
							sdFileNameNoExt += sDoc.ImageType.ToString();
							printerName = printer.ReportPrinter.SaveFilePath;
							saveType = printer.ReportPrinter.PrintOrSaveType;
						}

						// When Parts is empty, an empty file is still created at this path.
						FileStream msdFile = new FileStream( sdFileNameNoExt, FileMode.Create );
						if( sDoc.Parts.Count() > 0 ) msdFile.Write( sDoc.Parts[ 0 ].Image, 0, sDoc.Parts[ 0 ].Image.Length );
						msdFile.Close();
						
						// if the user has designated a secondary location for these reports, save there as well
						if( printerName != "" && saveType != PrintSaveType.Print && numberOfCopies > 0 )
						{
							//If it gets here, we need to save the label to the file path. Which we have above.
							try
							{
								// The secondary target is the configured folder plus the file
								// name, joined with a backslash. File.Copy throws if that file
								// already exists; the empty catch swallows this and any other copy
								// error, so processing goes on.
								printerName = printerName + "\\" + Path.GetFileName( sdFileNameNoExt );
								if ( File.Exists ( sdFileNameNoExt ) )
									File.Copy( sdFileNameNoExt, printerName );
							}
							catch
							{
							}
						}
						
						// The buffer is added after the file steps, so the order of LabelBuffers
						// follows the order of ShipmentDocuments.
						string printImage = Convert.ToBase64String( sDoc.Parts[ 0 ].Image );
						shipmentReply.LabelBuffers.Add( printImage );

						//If it gets here, we need to save the label to the file path. Which we have above.
						if( sDoc.Type == WebShip.ReturnedShippingDocumentType.FREIGHT_ADDRESS_LABEL )
						{
							// A freight address label is printed through PrintLabel when the label
							// printer is set to Print or Save, whatever its copy count.
							if( printer.LabelPrinter.PrintOrSaveType == PrintSaveType.Print || printer.LabelPrinter.PrintOrSaveType == PrintSaveType.Save )
							{
								if( sender.GetType() == typeof( Ship ) ) { ( ( Ship )sender ).PrintLabel( shipment, shipmentReply, sdFileNameNoExt ); }
							}
						}
						else if( sDoc.Type == WebShip.ReturnedShippingDocumentType.PRIRAVIK_FREIGHT_STRAIGHT_BILL_OF_LADING && numberOfCopies > 0 )
						{
						    // The bill of lading goes to PrintReport with the fourth argument
						    // true, unlike the general report branch below.
						    if ( printer.BOLPrinter.PrintOrSaveType == PrintSaveType.Print || printer.BOLPrinter.PrintOrSaveType == PrintSaveType.Save )
							{
								if( sender.GetType() == typeof( Ship ) ) { ( ( Ship )sender ).PrintReport( printer, sdFileNameNoExt, numberOfCopies, true, false ); }
							}
						}
						else if( ( printer.ReportPrinter.PrintOrSaveType == PrintSaveType.Print || printer.ReportPrinter.PrintOrSaveType == PrintSaveType.Save ) && numberOfCopies > 0 )
						{
							// All other documents follow the report printer's setting, including
							// LTL documents whose save settings came from the BOL printer above.
							if( sender.GetType() == typeof( Ship ) ) { ( ( Ship )sender ).PrintReport( printer, sdFileNameNoExt, numberOfCopies, false, false ); }
						}

					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Maps the ShipOperation response to a DeleteReply
		/// </summary>
		internal static DeleteReply MapToDeleteShipmentReply( Ship ship, DeleteShipment s, bool isChild, WebShip.ShipmentReply webServicesReply )
		{
			// Builds the DeleteReply from the request that was sent, not from package data in the
			// reply.
			DeleteReply r = new DeleteReply();

			r.TrackingNumber = new TrackingNumbers();
			// An empty or null master number falls back to the tracking number. For example,
			// master "" and tracking "X" give "X".
			r.TrackingNumber.Number = string.IsNullOrEmpty( s.MasterTrackingNumber ) ? s.TrackingNumber : s.MasterTrackingNumber;
			if( s.PaymentType == PaymentTypes.ReturnShipment )
			{
				// FormID is set only for return shipments, matching the FormId sent in the
				// request.
				r.TrackingNumber.FormID = s.ReturnTagConfirmationNumber;
			}
			// Requires webServicesReply.TransactionDetail to be non-null. The transaction id is
			// the only value read from the reply, and the status is always Deleted.
			r.Transacation = webServicesReply.TransactionDetail.CustomerTransactionId;
			r.Status = ShipmentStatus.Deleted;
			
			return r;
		}

		/// <summary>
		/// Maps the shipment to delete to the web services delete request
		/// </summary>
		internal static void MapToWebShipmentDelete( DeleteShipment s, ref WebShip.DeleteShipmentRequest request )
		{
			// Piece deletes map to DELETE_ONE_PACKAGE and shipment deletes to DELETE_ALL_PACKAGES;
			// confirmed or unconfirmed does not change the value. Any other DeleteMethod leaves
			// DeletionControl unchanged.
			switch( s.DeleteMethod )
			{
				case DeleteType.PieceUnconfirmed:
					request.DeletionControl = WebShip.DeletionControlType.DELETE_ONE_PACKAGE;
					break;
				case DeleteType.PieceConfirmed:
					request.DeletionControl = WebShip.DeletionControlType.DELETE_ONE_PACKAGE;
					break;
				case DeleteType.ShipmentUnconfirmed:
					request.DeletionControl = WebShip.DeletionControlType.DELETE_ALL_PACKAGES;
					break;
				case DeleteType.ShipmentConfirmed:
					request.DeletionControl = WebShip.DeletionControlType.DELETE_ALL_PACKAGES;
					break;
			}

			// The Specified flags must be true, or XML serialization leaves out the matching
			// values.
			request.ShipTimestamp = s.ShipDate;
			request.ShipTimestampSpecified = true;
			request.TrackingId = new WebShip.TrackingId();

			request.TrackingId.TrackingIdType = s.Service.ToWebTrackingIdType();
			request.TrackingId.TrackingIdTypeSpecified = true;
			if( s.PaymentType == PaymentTypes.ReturnShipment )
			{
				request.TrackingId.FormId = s.ReturnTagConfirmationNumber;
			}
			// The same master-over-tracking rule as in MapToDeleteShipmentReply, so the reply
			// reports the number that was sent.
			request.TrackingId.TrackingNumber = string.IsNullOrEmpty( s.MasterTrackingNumber ) ? s.TrackingNumber : s.MasterTrackingNumber;
		}

		/// <summary>
		/// Reads the whole file into an array sized by the stream length with a single Read call.
		/// When the file is missing, it writes a message to the console and throws with the path in
		/// the message.
		/// </summary>
		private static byte[] GetImageFromFile( string fileLocation )
		{
			if (File.Exists(fileLocation))
			{
				FileStream fs = File.OpenRead(fileLocation);
				byte[] imgBytes = new byte[fs.Length];
				fs.Read(imgBytes, 0, imgBytes.Length);
				fs.Close();
				return imgBytes;
			}
			else
			{
				Console.WriteLine("No image found at specified file location.");
				Console.WriteLine("Provide correct location or another data source.");
				Console.WriteLine();
				throw new Exception("No image found at specified file location - '" + fileLocation + "'");
			}
		}

		static void ValidateImage()
		{
		}
	}
}
