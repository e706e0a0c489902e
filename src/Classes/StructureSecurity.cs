/*
 * Wraps the security settings of one structure item: its subject rights, its per-concept security
 * entries, and whether the current user may edit them. The constructor subscribes to the wrapped
 * settings at high priority and sets an identifier. Both collections are built by the factory on
 * first access and then reused. Adding or removing a concept's security goes through the
 * access-control logger, which receives the change as an action along with the structure item and
 * the concept.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using IStructureItemWithSecurity = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStructureItemWithSecurity;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	internal class StructureSecurity : ApiObject, FullMdm.Interfaces.IStructureSecurity
	{
	    
		public StructureSecurity(Properties.Extensions.Model.Catalogization.Security.IStructureSecurity wrapperStructureSecurity, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
		{
		    _factory = factory;
			WrapperStructureSecurity = wrapperStructureSecurity;
			
		   MainPropertySubscriber.SubscribeTo(WrapperStructureSecurity, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.High) , Welletec.Polynom.Common.Subscriptions.SubscriptionMode.Default);
		   // Identifier is set only when ObjectType has a member named StructureSecurity.
		   if (System.Enum.TryParse("StructureSecurity", out FullMdm.Enums.ObjectType _))

          {
            Identifier = new ApiObjectIdentifier(FullMdm.Enums.ObjectType.StructureSecurity, WrapperStructureSecurity.ObjectId);

          }
		}

		public IModelCollection<FullMdm.Interfaces.IStructureRight> Rights
		{ 
			get 
			{ 
			    // The wrapping member is created once and cached in _rightsMember, so repeated
			    // reads return the collection of the same member.
			    return (_rightsMember ?? (_rightsMember = _factory.CreateCollectionMember<Properties.Extensions.Model.Catalogization.Security.IStructureRight, FullMdm.Interfaces.IStructureRight>( WrapperStructureSecurity.Rights, this, "Rights"))).Collection;

			}
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.DerivedAttribute)]
		public bool  CurrentUserCanEditSecuritySettings
		{ 
			get 
			{ 
				return WrapperStructureSecurity.CurrentUserCanEditSecuritySettings;
			} 
		}

		[MetaMemberType(Extensions.Manual.MemberTypes.Role)]
		public IStructureItemWithSecurity  StructureItem
		{ 
			get 
			{ 
			    // The as cast returns null when the factory's object is not an
			    // IStructureItemWithSecurity.
			    return _factory.Create(WrapperStructureSecurity.StructureItem) as IStructureItemWithSecurity;
			} 
		}

		public IModelCollection<FullMdm.Interfaces.IStructureConceptSecurity> SecurityConcepts
		{ 
			get 
			{ 
			    return (_securityConceptsMember ?? (_securityConceptsMember = _factory.CreateCollectionMember<Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity, FullMdm.Interfaces.IStructureConceptSecurity>( WrapperStructureSecurity.SecurityConcepts, this, "SecurityConcepts"))).Collection;

			}
		}	    
	    
	    public Properties.Extensions.Model.Catalogization.Security.IStructureSecurity WrapperStructureSecurity { get; }

		public override bool WrapperWriteAccess
		{ 
			get 
			{ 
				// The wrapped settings must implement IStoreable, or reading WriteAccess throws
				// NullReferenceException.
				return (WrapperStructureSecurity as IStoreable).WriteAccess;
			} 
		}

	    public override void WrapperSignAllDerived()
	    {
	        base.WrapperSignAllDerived();
	        // Base members are signed before the wrapped settings, and the wrapped settings are
	        // skipped when null.
	        WrapperStructureSecurity?.SignAllDerived();
	    }
	    
	    private AccessControlLogger AccessControlLogger => 
	        Registry.EventLoggersSource.AccessControlLogger;

	    /// <summary>
	    /// Returns null without logging when the concept is not alive. The local is captured by the
	    /// action and assigned only when that action runs. Whatever it holds after the logger
	    /// returns, null included, is what Registry.Factory wraps.
	    /// </summary>
	    public FullMdm.Interfaces.IStructureConceptSecurity AddSecurityFor(IConcept concept)
	    {
	        if (!concept.IsAlive())
	            return null;
	        
	        Properties.Extensions.Model.Catalogization.Security.IStructureConceptSecurity coreStructureConceptSecurity = null;

            AccessControlLogger.LogConceptRightAdded(
                                       () => 
                                           { coreStructureConceptSecurity = 
                                               WrapperStructureSecurity.CreateConceptSecurity(concept.WrapperConcept); },
                                       WrapperStructureSecurity.StructureItem,
                                       concept.WrapperConcept );
         
            return Registry.Factory.CreateStructureConceptSecurity(coreStructureConceptSecurity);
        }
	    
	    public void RemoveSecurityFor(IConcept concept)
	    {
	        // A concept that is not alive is ignored silently; otherwise the deletion runs inside
	        // the action handed to the logger.
	        if (!concept.IsAlive())
	            return;
	        
	        AccessControlLogger.LogConceptRightRemoved(
	                                   () => { WrapperStructureSecurity.DeleteConceptSecurity(concept.WrapperConcept); },
	                                   WrapperStructureSecurity.StructureItem,
	                                   concept.WrapperConcept );
	    }

	
	    private readonly IFullMdmFactory _factory;
	    /// <summary>
	    /// Lazily filled caches for Rights and SecurityConcepts, which stay null until the matching
	    /// property is first read.
	    /// </summary>
	    private ICollectionWrappingMember<FullMdm.Interfaces.IStructureRight> _rightsMember;
	    private ICollectionWrappingMember<FullMdm.Interfaces.IStructureConceptSecurity> _securityConceptsMember;
	}
}
