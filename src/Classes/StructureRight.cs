/*
 * Wraps one subject's access right on a structure, so the API can read its change permissions and
 * toggle its read, read-write and creating/deleting levels. The constructor stores the wrapped
 * right, subscribes to it at high priority and sets an identifier. Getters forward to the wrapped
 * right. Each setter turns the requested bool into a RightLevel and passes the actual assignment
 * as an action to the access-control logger, along with the structure item and the subject as a
 * role.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using ISecurityAccessSubject = Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISecurityAccessSubject;
using IRole = Welletec.Polynom.Wrapper.Security.Extensions.Model.IRole;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class StructureRight : ApiObject, FullMdm.Interfaces.IStructureRight
	{
	    
		public StructureRight(Properties.Extensions.Model.Catalogization.Security.IStructureRight wrapperStructureRight, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
		{
		    _factory = factory;
			WrapperStructureRight = wrapperStructureRight;
			
		   MainPropertySubscriber.SubscribeTo(WrapperStructureRight, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.High) , Welletec.Polynom.Common.Subscriptions.SubscriptionMode.Default);
		   // Identifier is assigned only when the ObjectType enum has a member named
		   // StructureRight; otherwise it is left untouched here.
		   if (System.Enum.TryParse("StructureRight", out FullMdm.Enums.ObjectType _))

          {
            Identifier = new ApiObjectIdentifier(FullMdm.Enums.ObjectType.StructureRight, WrapperStructureRight.ObjectId);

          }
		}

		public ISecurityAccessSubject  Subject
		{ 
			get 
			{ 
			    // The factory maps the wrapped subject to its API object, and the as cast yields
			    // null when that object is not an ISecurityAccessSubject.
			    return _factory.Create(WrapperStructureRight.Subject) as ISecurityAccessSubject;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  CanChangeRead
		{ 
			get 
			{ 
				return WrapperStructureRight.CanChangeRead;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  CanChangeReadWrite
		{ 
			get 
			{ 
				return WrapperStructureRight.CanChangeReadWrite;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  CanChangeCreatingDeleting
		{ 
			get 
			{ 
				return WrapperStructureRight.CanChangeCreatingDeleting;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.Attribute)]
		public bool  IsOverriddenByReferenceAdministratorRight
		{ 
			get 
			{ 
				return WrapperStructureRight.IsOverriddenByReferenceAdministratorRight;
			} 
		}	    
	    
	    public Properties.Extensions.Model.Catalogization.Security.IStructureRight WrapperStructureRight { get; }

		public override bool WrapperWriteAccess
		{ 
			get 
			{ 
				// The wrapped right must implement IStoreable; otherwise the as cast gives null
				// and reading WriteAccess throws NullReferenceException.
				return (WrapperStructureRight as IStoreable).WriteAccess;
			} 
		}

	    /// <summary>
	    /// Signs the base object's derived members first, then the wrapped right's, and skips the
	    /// wrapped right when it is null.
	    /// </summary>
	    public override void WrapperSignAllDerived()
	    {
	        base.WrapperSignAllDerived();
	        WrapperStructureRight?.SignAllDerived();
	    }
	    
	    /// <summary>
	    /// Looked up through the registry on every access rather than cached.
	    /// </summary>
	    private AccessControlLogger AccessControlLogger => 
	        Registry.EventLoggersSource.AccessControlLogger;

	    
		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  Read
		{ 
			get 
			{ 
				return WrapperStructureRight.Read;
			}
			// Setting the same value does nothing and logs nothing. Otherwise true maps to
			// RightLevel.Read and false to RightLevel.None, and the assignment runs inside the
			// action given to the logger. The subject must be an IRole, or the cast throws
			// InvalidCastException.
			set
			{
				if (Read != value)
				{
				    var newRightsSet = value ? RightLevel.Read : RightLevel.None;
                    AccessControlLogger.LogStructureRightSetting(
                        () => { WrapperStructureRight.Read = value; },
                        WrapperStructureRight.Security.StructureItem,
                        (IRole)WrapperStructureRight.Subject, newRightsSet );
				}
			}
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  ReadWrite
		{ 
			get 
			{ 
				return WrapperStructureRight.ReadWrite;
			} 			
			// Clearing read-write steps down one level: false logs RightLevel.Read and true logs
			// RightLevel.ReadWrite. For example, turning ReadWrite off on a read-write right
			// records Read, not None.
			set
			{
				if (ReadWrite != value)
				{
				    var newRightsSet = value ? RightLevel.ReadWrite : RightLevel.Read;
                    AccessControlLogger.LogStructureRightSetting(
                        () => { WrapperStructureRight.ReadWrite = value; },
                        WrapperStructureRight.Security.StructureItem,
                        (IRole)WrapperStructureRight.Subject, newRightsSet );
				}
			}
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  CreatingDeleting
		{ 
			get 
			{ 
				return WrapperStructureRight.CreatingDeleting;
			} 			
			// Same pattern one level higher: true logs RightLevel.CreatingDeleting, and false
			// falls back to RightLevel.ReadWrite.
			set
			{
				if (CreatingDeleting != value)
				{
				    var newRightsSet = value ? RightLevel.CreatingDeleting : RightLevel.ReadWrite;
                    AccessControlLogger.LogStructureRightSetting(
                        () => { WrapperStructureRight.CreatingDeleting = value; },
                        WrapperStructureRight.Security.StructureItem,
                        (IRole)WrapperStructureRight.Subject, newRightsSet );
				}
			}
		}
	
	    private readonly IFullMdmFactory _factory;
	}
}
