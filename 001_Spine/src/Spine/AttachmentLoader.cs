/*
 * Contract for creating a named attachment of a given type in a skin.
 */
namespace Spine {
	public interface AttachmentLoader {
		Attachment NewAttachment (Skin skin, AttachmentType type, string name);
	}

	public enum AttachmentType {
		region, regionSequence
	}
}
