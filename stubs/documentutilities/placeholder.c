int ncStubPlaceholder;
