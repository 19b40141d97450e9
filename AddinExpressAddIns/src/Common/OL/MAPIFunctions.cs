using System;
using System.Runtime.InteropServices;

namespace AddinExpress.AddIns.Common.OL
{
	#region using


	#endregion

	/// <summary>
	/// Summary description for MAPIFunctions.
	/// </summary>
	public class MAPIFunctions
	{
		#region HrGetOneProp
		public static string GetBody(object oMAPIObject)
		{
			IntPtr propVal = IntPtr.Zero;
			string ret = string.Empty;
			IntPtr ptrMAPIObject = IntPtr.Zero;

			try 
			{
				ptrMAPIObject = Marshal.GetIUnknownForObject(oMAPIObject);
			
				// PR_BODY is read as an ANSI string through the pointer in the value field; on any
				// failure the result stays empty.
				int iResult = MAPI.HrGetOneProp(ptrMAPIObject, MAPI.PR_BODY, out propVal);
			
				if (iResult == MAPI.S_OK)
				{
					MAPI.SPropValue propInfo = (MAPI.SPropValue)Marshal.PtrToStructure(propVal, typeof(MAPI.SPropValue));
					IntPtr ptrVal = new IntPtr(propInfo.Value);
					ret = Marshal.PtrToStringAnsi(ptrVal);
				}

			}
			finally 
			{
				if (propVal != IntPtr.Zero) 
				{
					// HrGetOneProp allocates propVal with MAPIAllocateBuffer, so it must be
					// released with MAPIFreeBuffer and not the Marshal free functions.
					MAPI.MAPIFreeBuffer(propVal);
				}
				if (ptrMAPIObject != IntPtr.Zero)
				{
					Marshal.Release(ptrMAPIObject);
				}
			}
			return ret;
		}

		public static string GetTransportHeader(object oMAPIObject)
		{
			IntPtr propVal = IntPtr.Zero;
			string ret = string.Empty;
			IntPtr ptrMAPIObject = IntPtr.Zero;

			try 
			{
				ptrMAPIObject = Marshal.GetIUnknownForObject(oMAPIObject);
			
				int iResult = MAPI.HrGetOneProp(ptrMAPIObject, MAPI.PR_TRANSPORT_MESSAGE_HEADERS, out propVal);
			
				if (iResult == MAPI.S_OK)
				{
					MAPI.SPropValue propInfo = (MAPI.SPropValue)Marshal.PtrToStructure(propVal, typeof(MAPI.SPropValue));
					IntPtr ptrVal = new IntPtr(propInfo.Value);
					ret = Marshal.PtrToStringAnsi(ptrVal);
				}

			}
			finally 
			{
				if (propVal != IntPtr.Zero) 
				{
					MAPI.MAPIFreeBuffer(propVal);
				}
				if (ptrMAPIObject != IntPtr.Zero)
				{
					Marshal.Release(ptrMAPIObject);
				}
			}
			return ret;
		}

		public static DateTime GetMapiTimeProperty(object oMAPIObject)
		{
			DateTime ret = DateTime.Now;
			IntPtr ptrMAPIObject = IntPtr.Zero;

			IntPtr propVal = IntPtr.Zero;
			
			try 
			{
				ptrMAPIObject = Marshal.GetIUnknownForObject(oMAPIObject);

				// PR_MESSAGE_DELIVERY_TIME
				int iResult = MAPI.HrGetOneProp(ptrMAPIObject, 0x0E060040, out propVal);
			
				if (iResult == MAPI.S_OK) 
				{
					MAPI.SPropValue propInfo = (MAPI.SPropValue)Marshal.PtrToStructure(propVal, typeof(MAPI.SPropValue));

					// The value is read as a FILETIME in UTC. When the property cannot be read,
					// the local current time is returned instead.
					ret = DateTime.FromFileTimeUtc(propInfo.Value);
				}
			}
			finally 
			{
				if (propVal != IntPtr.Zero) 
				{
					MAPI.MAPIFreeBuffer(propVal);
				}
				if (ptrMAPIObject != IntPtr.Zero)
				{
					Marshal.Release(ptrMAPIObject);
				}
			}
			return ret;
		}

		public static string GetSMTPAddress(string exchangeAddress)
		{
			string ret = string.Empty;
			MAPI.IAddrBook iAddrBook = GetAddrBook();

			if (iAddrBook != null)
			{
				try
				{

					IntPtr destination = IntPtr.Zero;
					// Both blocks (16 bytes in a 32-bit process, 24 in a 64-bit one) are filled by
					// hand: entryIds holds one property value (tag, padding, value) and adrList
					// holds a one-entry address list (count 1 padded to a pointer, then one entry
					// of reserved word, property count 1 and property array pointer).
					IntPtr entryIds = Marshal.AllocHGlobal(8+2*IntPtr.Size);
					IntPtr adrList = Marshal.AllocHGlobal(8+2*IntPtr.Size);

					// PR_DISPLAY_NAME_A
					Marshal.WriteInt32(entryIds, 0x3001001E);
					Marshal.WriteInt32(new IntPtr(entryIds.ToInt64()+4), 0x00000000);
					destination = Marshal.StringToHGlobalAnsi(exchangeAddress);
					Marshal.WriteInt64(new IntPtr(entryIds.ToInt64()+8), destination.ToInt64());

					Marshal.WriteInt32(adrList, 1);
					Marshal.WriteInt32(new IntPtr(adrList.ToInt64()+IntPtr.Size), 0);
					Marshal.WriteInt32(new IntPtr(adrList.ToInt64()+IntPtr.Size+4), 1);
					Marshal.WriteIntPtr(new IntPtr(adrList.ToInt64()+IntPtr.Size+8), entryIds);
					try
					{
						// On success ResolveName rewrites the address entry in place, so the count
						// and array pointer are read back from adrList rather than taken from
						// entryIds.
						int result = iAddrBook.ResolveName(0, 8, null, adrList);

						if (result == MAPI.S_OK)
						{
							MAPI.SPropValue itemInfo = new MAPI.SPropValue();

							int count = Marshal.ReadInt32(new IntPtr(adrList.ToInt64()+IntPtr.Size+4));
							IntPtr propArray = Marshal.ReadIntPtr(new IntPtr(adrList.ToInt64()+IntPtr.Size+8));

							for (int i=0; i<count; i++)
							{
								// Each property value is a record of 8+2*IntPtr.Size bytes (16 or
								// 24), so entry i starts at i records from the array base.
								itemInfo = (MAPI.SPropValue)Marshal.PtrToStructure(new IntPtr(propArray.ToInt64()+(8+2*IntPtr.Size)*i), typeof(MAPI.SPropValue));

								if (itemInfo.ulPropTag == MAPI.PR_ENTRYID)
								{
									IntPtr ptrMailUser = IntPtr.Zero;
									IntPtr ptrVal	   = IntPtr.Zero;
									uint ObjType       = 0;

									// For a binary property the value holds the byte count in its
									// low 32 bits and the data pointer at the next pointer boundary.
									uint cbEntryID = (uint)(itemInfo.Value & 0xffffffff);
									IntPtr entryID = Marshal.ReadIntPtr(new IntPtr(propArray.ToInt64()+(8+2*IntPtr.Size)*i+8+IntPtr.Size));

									if (iAddrBook.OpenEntry(cbEntryID, entryID, IntPtr.Zero, 0, out ObjType, out ptrMailUser) == MAPI.S_OK)
									{
										try
										{
											// PR_EMS_AB_PROXY_ADDRESSES
											if (MAPI.S_OK == MAPI.HrGetOneProp(ptrMailUser, 0x800F101E, out ptrVal))
											{
												IntPtr proxyPtr = IntPtr.Zero;
												MAPI.SPropValue psv = (MAPI.SPropValue)Marshal.PtrToStructure(ptrVal, typeof(MAPI.SPropValue));
												// For a multi-value string the low 32 bits hold the
												// element count and the pointer to the array of
												// string pointers sits at the next pointer boundary.
												int cValues = (int)(psv.Value & 0xffffffff);
												IntPtr proxyArray = Marshal.ReadIntPtr(new IntPtr(ptrVal.ToInt64()+8+IntPtr.Size));

												for (int ii=0;ii<cValues;ii++)
												{
													// Each multi-value array element is a string pointer,
													// so element ii sits at offset IntPtr.Size*ii.
													proxyPtr = Marshal.ReadIntPtr(new IntPtr(proxyArray.ToInt64()+IntPtr.Size*ii));
													string proxy = Marshal.PtrToStringAnsi(proxyPtr);
													// Only an entry starting with "SMTP:" ends the loop,
													// and the five-character prefix is cut off. If no
													// entry matches, ret stays empty.
													if (proxy.IndexOf("SMTP:") == 0)
													{
														ret = proxy.Substring(5,proxy.Length-5);
														break;
													}
												}
											}
										}
										finally
										{
											if (ptrVal != IntPtr.Zero)
											{
												MAPI.MAPIFreeBuffer(ptrVal);
											}
											if (ptrMailUser != IntPtr.Zero)
											{
												Marshal.Release(ptrMailUser);
											}
										}
									}
								}
							}
							// ResolveName put its own property array in the entry; it is freed here.
							MAPI.MAPIFreeBuffer(propArray);
						}
					}
					finally
					{
						// destination, entryIds and adrList are freed only here, so any early
						// return added above must still pass through this finally block.
						Marshal.FreeHGlobal(destination);
						Marshal.FreeHGlobal(entryIds);
						Marshal.FreeHGlobal(adrList);
					}
				}
				finally
				{
					// The address book is released here, so each call to this method opens a fresh
					// MAPI session and address book, and MAPI is uninitialized as GetAddrBook asks.
					Marshal.ReleaseComObject(iAddrBook);
					MAPI.MAPIUninitialize();
				}
			}
			return ret;
		}

		public static MAPI.IAddrBook GetAddrBook()
		{
			if (MAPI.MAPIInitialize(IntPtr.Zero) == MAPI.S_OK)
			{
				IntPtr ptrSession = IntPtr.Zero;
				// The first logon uses fixed flags; only when it yields no session is a second
				// logon tried with default profile, new session and extended flags.
				MAPI.MAPILogonEx(0, null, null, 40, out ptrSession);
				if (ptrSession == IntPtr.Zero)
				{
					MAPI.MAPILogonEx(0, null, null, MAPI.MAPI_USE_DEFAULT|MAPI.MAPI_NEW_SESSION|MAPI.MAPI_EXTENDED, out ptrSession);
				}
				if (ptrSession != IntPtr.Zero)
				{
					try
					{
						object sessionObject = Marshal.GetObjectForIUnknown(ptrSession);
						if (sessionObject != null)
						{
							try
							{
								MAPI.IMAPISession iMAPISession = sessionObject as MAPI.IMAPISession;

								if (iMAPISession != null)
								{
									IntPtr ptrAdrBook = IntPtr.Zero;
									iMAPISession.OpenAddressBook(0, IntPtr.Zero, MAPI.AB_NO_DIALOG, out ptrAdrBook);
									if (ptrAdrBook != IntPtr.Zero)
									{
										try
										{
											object addrBookObject = Marshal.GetObjectForIUnknown(ptrAdrBook);
											if (addrBookObject != null)
											{
												// ptrAdrBook is released in the finally block even
												// on return, so the returned wrapper keeps its own
												// reference. The caller must release it with
												// ReleaseComObject, then call MAPIUninitialize.
												return addrBookObject as MAPI.IAddrBook;
											}
										}
										finally
										{
											Marshal.Release(ptrAdrBook);
										}
									}
								}
							}
							finally
							{
								Marshal.ReleaseComObject(sessionObject);
							}
						}
					}
					finally
					{
						Marshal.Release(ptrSession);
					}
				}
			}
			else
			{
				// Only a failed MAPIInitialize throws. A failed logon or address book open returns
				// null instead.
				throw new ApplicationException("MAPI can not be initialized.");
			}
			MAPI.MAPIUninitialize();
			return null;
		}

		public static string GetMAPIProp(object oMAPIObject, uint uiPropertyTag)
		{
			if (oMAPIObject == null)
			{
				return "";
			}
			
			string sValue = "";
			IntPtr ptrProp = IntPtr.Zero;
			IntPtr ptrMAPIObject = IntPtr.Zero;
			IntPtr ptrMessage = IntPtr.Zero;
			bool bInitialized = false;
			
			try 
			{
				bInitialized = MAPI.MAPIInitialize(IntPtr.Zero) == MAPI.S_OK;
			
				ptrMAPIObject = Marshal.GetIUnknownForObject(oMAPIObject);
			
				Guid iid = new Guid(MAPI.IID_IMAPIPROP);
			
				if (MAPI.S_OK != Marshal.QueryInterface(ptrMAPIObject, ref iid, out ptrMessage))
				{	
					return "";
				}

				try 
				{
					// The HRESULT is ignored; success is judged only by whether a property buffer
					// came back.
					MAPI.HrGetOneProp(ptrMessage, uiPropertyTag, out ptrProp);
					// A missing property returns an empty string, and the finally block still
					// releases both interface pointers.
					if (ptrProp == IntPtr.Zero)
					{
						return "";
					}

					MAPI.SPropValue propInfo = (MAPI.SPropValue)Marshal.PtrToStructure(ptrProp,typeof(MAPI.SPropValue));
					IntPtr ptrVal = new IntPtr(propInfo.Value);
					sValue = Marshal.PtrToStringAnsi(ptrVal);
				}
				catch (Exception f)
				{
					throw f;
				}

			}
			finally 
			{
				if (ptrProp != IntPtr.Zero) 
				{
					MAPI.MAPIFreeBuffer(ptrProp);
				}
				if (ptrMessage != IntPtr.Zero)
				{
					Marshal.Release(ptrMessage);
				}
				if (ptrMAPIObject != IntPtr.Zero)
				{
					Marshal.Release(ptrMAPIObject);
				}
				if (bInitialized)
				{
					MAPI.MAPIUninitialize();
				}
			}
			return sValue;
		}
		public static bool GetBoolMAPIProp(object oMAPIObject, uint uiPropertyTag)
		{
			if (oMAPIObject == null)
			{
				return false;
			}
			
			bool bValue = false;
			IntPtr ptrProp = IntPtr.Zero;
			IntPtr ptrMAPIObject = IntPtr.Zero;
			IntPtr ptrMessage = IntPtr.Zero;
			bool bInitialized = false;
			
			try 
			{
				bInitialized = MAPI.MAPIInitialize(IntPtr.Zero) == MAPI.S_OK;
			
				ptrMAPIObject = Marshal.GetIUnknownForObject(oMAPIObject);
			
				Guid iid = new Guid(MAPI.IID_IMAPIPROP);
			
				if (MAPI.S_OK != Marshal.QueryInterface(ptrMAPIObject, ref iid, out ptrMessage))
				{	
					return false;
				}

				try 
				{
					MAPI.HrGetOneProp(ptrMessage, uiPropertyTag, out ptrProp);
					if (ptrProp == IntPtr.Zero)
					{
						return false;
					}

					MAPI.SPropValue propInfo = (MAPI.SPropValue)Marshal.PtrToStructure(ptrProp,typeof(MAPI.SPropValue));
					
					// A stored value of zero gives false and any other value gives true. A missing
					// property, a failed interface query or a null object all give false.
					if (0 != propInfo.Value)
					{
						bValue = true;
					}
					else
					{
						bValue = false;
					}
				}
				catch (Exception f)
				{
					throw f;
				}

			}
			finally 
			{
				if (ptrProp != IntPtr.Zero) 
				{
					MAPI.MAPIFreeBuffer(ptrProp);
				}
				if (ptrMessage != IntPtr.Zero)
				{
					Marshal.Release(ptrMessage);
				}
				if (ptrMAPIObject != IntPtr.Zero)
				{
					Marshal.Release(ptrMAPIObject);
				}
				if (bInitialized)
				{
					MAPI.MAPIUninitialize();
				}
			}
			return bValue;
		}
		#endregion
	}
}
