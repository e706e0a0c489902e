using System;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Extensions.Security;
using Welletec.Polynom.Wrapper.Extensions.Security.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;

namespace Welletec.Polynom.Wrapper.FullMdm.Interfaces
{
	/// <summary>
	/// A department.
	/// </summary>
	[GenerationOptions(GenerationOptions.ShouldBeGenerated)]
	public interface IDepartment :
		ISecurityElement,
		IDepartmentOwner,
		IAbleToHaveName,
		IAbleToHaveChangeableName,
		IAbleToHaveDescription
	{
		/// <summary>
		/// Gets or sets a phone number
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		string? Phone { get; set; }

		/// <summary>
		/// Gets or sets a website
		/// </summary>
		[MetaMemberType(MemberTypes.Attribute)]
		string? Web { get; set; }

		/// <summary>
		/// Super department.
		/// </summary>
		[MetaMemberType(MemberTypes.Role)]
		IDepartment? SuperDepartment { get; }

		/// <summary>
		/// Positions.
		/// </summary>
		IModelCollection<IPosition> Positions { get; }

		/// <summary>
		/// Sub departments.
		/// </summary>
		IModelCollection<IDepartment> SubDepartments { get; }

		/// <summary>
		/// Creates sub department.
		/// </summary>
		/// <param name="name">A sub department name.</param>
		/// <param name="code">A sub department code.</param>
		/// <param name="description">A sub department description.</param>
		/// <param name="phone">A sub department phone.</param>
		/// <param name="web">A sub department web.</param>
		/// <param name="id">An optional sub department identifier.</param>
		/// <returns>Returns a sub department.</returns>
		IDepartment CreateSubDepartment(string name, string? code = null, string? description = null, string? phone = null, string? web = null, Guid? id = null);

		/// <summary>
		/// Gets a wrapper object corresponding to the selected department.
		/// </summary>
		Welletec.Polynom.Wrapper.Security.Extensions.Model.IDepartment WrapperDepartment { get; }

		/// <summary>
		/// Determines if an department can be moved to another department owner
		/// </summary>
		/// <param name="destinationDepartmentOwner">The department owner for moving</param>
		/// <returns></returns>
		bool CanMoveTo(IDepartmentOwner destinationDepartmentOwner);

		/// <summary>
		/// Moves an department to another department owner.
		/// </summary>
		/// <param name="destinationDepartmentOwner">The department owner for moving</param>
		[MetaOperationOptions(OperationOptions.Unsafe)]
		void MoveTo(IDepartmentOwner destinationDepartmentOwner);

		/// <summary>
		/// Create a position.
		/// </summary>
		/// <param name="name">A position name</param>
		/// <param name="id">An optional position identifier.</param>
		/// <returns>Returns a position.</returns>
		IPosition CreatePosition(string name, Guid? id = null);
	}
}
