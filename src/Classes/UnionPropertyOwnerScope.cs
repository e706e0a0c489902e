/*
 * Specializes the property owner scope for a union scope, changing only the object type in its
 * identifier.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using System;
using WrapperScopes = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes;

public class UnionPropertyOwnerScope : PropertyOwnerScope, IUnionPropertyOwnerScope
{
    public UnionPropertyOwnerScope(WrapperScopes.IUnionPropertyOwnerScope propertyOwnerScope, IFullMdmFactory factory, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper, IFullMdmRegistry registry) : base(propertyOwnerScope, factory, subscriptionsManager, objectIdMapper, registry)
    {
        // The base constructor has already set a PropertyOwnerScope identifier; this replaces it
        // with the union type when that name parses, keeping the same ObjectId.
        if (Enum.TryParse<ObjectType>("UnionPropertyOwnerScope", out var objectType))
            Identifier = new ApiObjectIdentifier(objectType, ((IIdentificable)WrapperPropertyOwnerScope).ObjectId);
    }
}
